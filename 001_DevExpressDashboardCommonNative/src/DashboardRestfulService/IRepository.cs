/*
 * Internal and disposable: gets a holder for a key given an item factory, and marks keys as
 * outdated.
 */
namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
    using System;

    interface IRepository<TKey, TItem>: IDisposable {
        IHolder<TItem> Get(TKey key, Func<TItem> itemFactory);
        void MarkAsOutdated(TKey key);
    }
}
