using System;

namespace DevExpress.DashboardWeb {
    /// <summary>
    /// Event args named only in IEventStorageProvider's signatures; declared empty.
    /// </summary>
    public class DashboardLoadingWebEventArgs : EventArgs { }
    public class DashboardAddingWebEventArgs : EventArgs { }
    public class DashboardSavingWebEventArgs : EventArgs { }
    public class RequestDashboardIDsWebEventArgs : EventArgs { }
}
