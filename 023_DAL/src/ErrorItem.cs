/*
 * Records one failed change: a readable message, the affected data item and the caught exception.
 */
using System;


namespace DAL
{
    public class ErrorItem
    {
        public ErrorItem()
        {
        }

        public string Message { get; set; }
        public DALDataItem DataItem { get; set; }
        public Exception Exception { get; set; }
    }

}
