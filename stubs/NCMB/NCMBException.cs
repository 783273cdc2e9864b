// Stand-in for the NCMB mobile-backend SDK: the error that a failed request answers with.
using System;

namespace NCMB
{
    public class NCMBException : Exception
    {
        public NCMBException(string message) : base(message) { }
    }
}
