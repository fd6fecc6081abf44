// The tests share machine-wide settings (Mono's registry, the data-link store, the local databases):
// they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
