// Stand-in for the NCMB mobile-backend SDK: one record of a data-store class.
using System.Collections.Generic;

namespace NCMB
{
    public class NCMBObject
    {
        readonly string className;
        readonly Dictionary<string, object> fields;

        public NCMBObject(string className) : this(className, new Dictionary<string, object>()) { }

        internal NCMBObject(string className, Dictionary<string, object> fields)
        {
            this.className = className;
            this.fields = fields;
        }

        public object this[string key]
        {
            get { return fields[key]; }
            set { fields[key] = value; }
        }

        public void SaveAsync()
        {
            NCMBServer.Save(className, fields);
        }
    }
}
