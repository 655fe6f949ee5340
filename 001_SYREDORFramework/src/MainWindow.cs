namespace SYREDOR.Framework
{
    /// <summary>
    /// Callback shapes for adding or inserting a message line.
    /// </summary>
    delegate void AddMsgHandler(string msg);
    delegate void InsertMsgHandler(string msg, int pos);
}
