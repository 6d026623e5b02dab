/*
 * Flow settings for MobileFlow, adding a style name and a flag for showing only the last entry.
 */
using System;
using FictionEngine.Template.Classic;

namespace FictionEngine.Adjustable
{
    [CustomData(typeof(MobileFlow))]
    [Serializable]
    public class MobileFlowData : FlowData
    {
        public string style { get; set; }
        public bool displayOnlyLast { get; set; }

        public MobileFlowData()
        {
            // style starts empty rather than null.
            style = String.Empty;
            displayOnlyLast = false;
        }
    }
}
