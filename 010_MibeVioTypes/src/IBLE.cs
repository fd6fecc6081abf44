/*
 * Contract for an object exposing its key, linked shortcuts, indicators, views, refresh and
 * availability checks.
 */
namespace MibeVio.Types
{
	public interface IBLE
	{
		event IndicatorChangedHandler IndicatorChanged;

		string			Key			{ get; }
		BLEShortcut[]	LinkedTasks	{ get; }
		BLEIndicator[]	Indicators	{ get; }
		BLEView[]		Views		{ get; }

		void Refresh();
		void CheckAvailability();
	}
}
