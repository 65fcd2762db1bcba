namespace Talratix.SecsToTool.Common
{
    public class SECsMessage
    {
        public int Stream;
        public int Function;
        /// <summary>
        /// The root item; its children are the top-level items of the body.
        /// </summary>
        public SECsItem DataItem = new SECsItem();
    }

    /// <summary>
    /// A primary message and its reply, paired by Id.
    /// </summary>
    public class SECsTransaction
    {
        public SECsMessage Primary = new SECsMessage();
        public SECsMessage Secondary = new SECsMessage();
        public int Id;
        public bool NeedReply;
        public bool Sync;
        public string Name;
        public object Tag;
    }
}
