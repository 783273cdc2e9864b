// Stand-in for the NCMB mobile-backend SDK: a query that filters, orders and limits one class's records.
using System;
using System.Collections.Generic;
using System.Linq;

namespace NCMB
{
    public delegate void NCMBQueryCallback<T>(List<T> objList, NCMBException error) where T : NCMBObject;

    public class NCMBQuery<T> where T : NCMBObject
    {
        readonly string className;
        readonly List<Func<Dictionary<string, object>, bool>> wheres = new List<Func<Dictionary<string, object>, bool>>();
        string orderKey;

        public int Limit { get; set; } = 100;

        public NCMBQuery(string className)
        {
            this.className = className;
        }

        public void WhereEqualTo(string key, object value)
        {
            wheres.Add(r => r.ContainsKey(key) && Equals(r[key]?.ToString(), value?.ToString()));
        }

        public void WhereLessThan(string key, object value)
        {
            wheres.Add(r => Num(r, key) < Convert.ToDouble(value));
        }

        public void WhereGreaterThan(string key, object value)
        {
            wheres.Add(r => Num(r, key) > Convert.ToDouble(value));
        }

        public void OrderByDescending(string key)
        {
            orderKey = key;
        }

        /// <summary>
        /// In this stub the callback runs before FindAsync returns, unlike the NCMB SDK, whose
        /// FindAsync sends a network request and calls back later.
        /// </summary>
        public void FindAsync(NCMBQueryCallback<T> callback)
        {
            if (NCMBServer.Unreachable)
            {
                callback(null, new NCMBException("The server cannot be reached."));
                return;
            }
            var found = NCMBServer.Records(className).Where(r => wheres.All(w => w(r)));
            if (orderKey != null) found = found.OrderByDescending(r => Num(r, orderKey));
            callback(found.Take(Limit).Select(r => (T)new NCMBObject(className, new Dictionary<string, object>(r))).ToList(), null);
        }

        // A record without the key matches no comparison and sorts last.
        static double Num(Dictionary<string, object> r, string key)
        {
            return r.TryGetValue(key, out object v) && v != null ? Convert.ToDouble(v) : double.NaN;
        }
    }
}
