namespace Quest.Schema.Common.Model.DDLScripting.Items
{
    /// <summary>Type of a DDL script item.</summary>
    public enum DDLScriptItemType
    {
        Obj
    }
}
