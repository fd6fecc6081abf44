/*
 * Looks up a log4net appender by name, first among those attached to the root logger of the
 * default repository, then among every logger currently defined in it. The first match wins, and
 * null means no logger has it.
 */
using System;
using log4net;
using log4net.Repository.Hierarchy;
using log4net.Appender;

namespace Util
{
    public static class Appender
    {
        public static IAppender GetLog4NetAppenderByName(String name)
        {
            Hierarchy hierarchy = (Hierarchy)LogManager.GetRepository();
            IAppender[] appenders = hierarchy.Root.Appenders.ToArray();
            foreach (IAppender append in appenders)
            {
                if (append.Name == name)
                {
                    return append;
                }
            }
            // Root appenders are not repeated here, since the loop above already checked them.
            foreach (Logger logger in hierarchy.GetCurrentLoggers())
            {
                foreach (IAppender append in logger.Appenders)
                {
                    if (append.Name == name)
                    {
                        return append;
                    }
                }
            }

            return null;
        }
    }
}
