/*
 * A static registry that creates each manager and service lazily on first access and returns that
 * same instance afterwards. This means state such as history, bookshelf data and the offline timer
 * is shared by every caller. Only the SessionManager getter takes a lock; the other getters use a
 * plain null check or ??. The private constructor stops anyone from creating an instance of the
 * registry itself.
 */
using System.Resources;
using System.Reflection;
using System.Windows;
using DocDrive_Windows.Operation;
using DocDrive_Windows.Model.Constant;

namespace DocDrive_Windows.Service {
    public class MasterServices {

        private static SessionManager _sessionManager;
        private static AccountManager _accountManager;
        private static BookshelfManager _bookshelfManager;
        private static EvviriaManager _evviriaManager;
        private static AnnotationManager _annotationManager;
        private static HistoryManager _historyManger;
        private static UriSchemeManager _uriSchemeManager;
        private static ResourceManager _resourceManager;
        private static TimerManager _timerManager;
        private static DatabaseService _dbService;
        public static DatabaseService DBService {
            get {
                if (_dbService == null) _dbService = new DatabaseService();

                return _dbService;
            }
        }

        /// <summary>
        /// The private constructor means MasterServices is used only through its static members.
        /// </summary>
        private MasterServices() { }

        public static SessionManager SessionManager {
            get {
                // The lock ensures that concurrent first calls create a single SessionManager.
                lock (_lock) {
                    if (_sessionManager == null) _sessionManager = new SessionManager();  
                    return _sessionManager;
                }
            }
        }

        public static AccountManager AccountManager {
            get {
                if (_accountManager == null) _accountManager = new AccountManager();
                return _accountManager;
            }
        }

        public static BookshelfManager BookshelfManager {
            get {
                if (_bookshelfManager == null) _bookshelfManager = new BookshelfManager();
                return _bookshelfManager;
            }
        }

        public static EvviriaManager EvviriaManager {
            get {
                if (_evviriaManager == null) _evviriaManager = new EvviriaManager();
                return _evviriaManager;
            }
        }

        public static AnnotationManager AnnotationManager {
            get {
                if (_annotationManager == null) _annotationManager = new AnnotationManager();
                return _annotationManager;
            }
        }

        public static HistoryManager HistoryManager {
            get {
                // Because this instance is shared, AnnotationManager and every other caller read
                // and write the same history list.
                if (_historyManger == null) _historyManger = new HistoryManager();
                return _historyManger;
            }
        }

        public static UriSchemeManager UriSchemeManager {
            get {
                if (_uriSchemeManager == null) _uriSchemeManager = new UriSchemeManager();
                return _uriSchemeManager;
            }
        }

        public static ResourceManager ResourceManager {
            get {
                // Resources are read under CommonConst.RESOURCE_PATH from the assembly that
                // contains this code.
                if (_resourceManager == null) _resourceManager = new ResourceManager(CommonConst.RESOURCE_PATH, Assembly.GetExecutingAssembly());
                return _resourceManager;
            }
        }
     
        public static TimerManager TimerManager {
            get {
                // TimerManager's own methods call back through this property, so they reach this
                // same instance.
                if (_timerManager == null) _timerManager = new TimerManager();
                return _timerManager;
            }
        }

        public static SyncDataContextService DataContextService {
            get {
                // The ?? operator creates, stores and returns the instance in a single expression
                // on the first call.
                return _syncDataContextService ?? (_syncDataContextService = new SyncDataContextService());
            }
        }

        public static DataSyncService DataSyncService {
            get {
                return _dataSyncService ?? (_dataSyncService = new DataSyncService());
            }
        }
        /// <summary>
        /// Static field initializers run before any static member is used, so _lock exists before
        /// the SessionManager getter, even though it is declared after it.
        /// </summary>
        private static volatile object _lock = new object();
        private static SyncDataContextService _syncDataContextService;
        private static DataSyncService _dataSyncService;
    }    
}
