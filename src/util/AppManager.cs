/*
 * A lazily created process-wide singleton that gives the program a log4net logger and string
 * lookup in this assembly's PTD.Properties.Resources resources.
 */
using System;
using System.Resources;
using System.Reflection;
using log4net;

namespace PTD.util {
    internal class AppManager {
        private static object m_LockThis = new object();
        private static AppManager m_AppManager = null;

        // Log4net
        private ILog m_Log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        private ResourceManager m_FormResources;



        private AppManager() {
            m_FormResources = new ResourceManager("PTD.Properties.Resources",
                                    Assembly.GetExecutingAssembly());
        }

        /// <summary>
        /// The check and the creation run under one lock, so concurrent first calls build only one
        /// instance.
        /// </summary>
        public static AppManager GetAppManager() {
            lock (m_LockThis) {
                if (m_AppManager == null) {
                    m_AppManager = new AppManager();
                }
            }
            return m_AppManager;
        }


        /// <summary>
        /// The current time is prefixed to the message with no separator.
        /// </summary>
        public void Debug(string theMessage) {
            m_Log.Debug(DateTime.Now + theMessage);
        }

        public string GetString(string theID) {
            return m_FormResources.GetString(theID);
        }
    }
}
