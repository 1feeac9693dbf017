/*
 * Completes a paged MAPI result by fetching the remaining pages over the same channel and merging
 * them into the first reply. A reply without a next GUID, or already holding its full total of
 * entries, is returned as given. Timeouts and other exceptions are turned into new error replies
 * rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SoapServer;
using Obrotro.WorkflowStudio.CustomActivities.ProvisioningServer.Properties;

namespace Obrotro.WorkflowStudio.CustomActivities.ProvisioningServer
{
    public class PVSUtility
    {
        public static MapiReturn CheckMapiReturn(MapiReturn mapiReturn, CommandSetClient channel)
        {
            // Paging happens only when a continuation GUID exists and entries are still missing,
            // for example 4 held of 10 in total.
            if (mapiReturn.nextGUID != null && mapiReturn.totalPartialReturn > mapiReturn.partialReturn.Length)
            {
                try
                {
                    // must take all the data at once.
                    KeyValuePair<string, MapiReturn>[] partialReturn = new KeyValuePair<string, MapiReturn>[mapiReturn.totalPartialReturn];
                    StringBuilder message = new StringBuilder(mapiReturn.message);

                    Array.Copy(mapiReturn.partialReturn, 0, partialReturn, 0, mapiReturn.partialReturn.Length);

                    int partialTaken = mapiReturn.partialReturn.Length;
                    MapiReturn mapiPartial = new MapiReturn();
                    // Each page is copied in at the running offset: with 4 held and pages of 3 and
                    // 3, partialTaken goes 4, 7, 10 and the loop ends.
                    while (partialTaken < mapiReturn.totalPartialReturn)
                    {
                        KeyValuePair<string, MapiReturn>[] partial;
                        string msg;
                        mapiPartial = channel.ExecuteMapiReturnNext(out partial, out msg, mapiReturn.nextGUID);
                        if (mapiPartial.returnCode != 0)
                        {
                            // We should not hit here.
                            break;
                        }
                        message.Append(msg);
                        Array.Copy(partial, 0, partialReturn, partialTaken, partial.Length);
                        partialTaken += partial.Length;
                    }
                    // The merged entries and message replace the originals only if the last page
                    // call returned 0; otherwise the caller gets the first reply unchanged.
                    if (mapiPartial.returnCode == 0)
                    {
                        mapiReturn.partialReturn = partialReturn;
                        mapiReturn.message = message.ToString();
                    }
                }
                catch (TimeoutException timeoutException)
                {
                    // A timeout while paging drops the partial data and reports code 4002; any
                    // other exception below reports 4000.
                    mapiReturn = new MapiReturn();
                    mapiReturn.returnCode = 4002;
                    mapiReturn.exceptionType = Resources.ERR_TimeoutException;
                    mapiReturn.message = timeoutException.GetType().Name + ": " + timeoutException.Message;
                    return mapiReturn;
                }
                catch (Exception generalException)
                {
                    mapiReturn = new MapiReturn();
                    mapiReturn.returnCode = 4000;
                    mapiReturn.exceptionType = Resources.ERR_GeneralCommunicationException;
                    mapiReturn.message = generalException.GetType().Name + ": " + generalException.Message;
                    return mapiReturn;
                }
            }
            return mapiReturn;
        }
    }

}
