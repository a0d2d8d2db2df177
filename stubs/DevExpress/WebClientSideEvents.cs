// Stand-in for DevExpress.Web client-side events: script handlers kept under their event keys.
using System.Collections.Generic;

namespace DevExpress.Web {
    public class CommonClientSideEvents {
        const string InitName = "Init";
        readonly Dictionary<string, string> handlers = new Dictionary<string, string>();

        public string Init {
            get { return GetEventHandler(InitName); }
            set { SetEventHandler(InitName, value); }
        }

        protected string GetEventHandler(string eventName) {
            string handler;
            return handlers.TryGetValue(eventName, out handler) ? handler : string.Empty;
        }
        protected void SetEventHandler(string eventName, string value) {
            if(string.IsNullOrEmpty(value))
                handlers.Remove(eventName);
            else
                handlers[eventName] = value;
        }
        protected virtual void AddEventNames(List<string> names) {
            names.Add(InitName);
        }
    }
}
