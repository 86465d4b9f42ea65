namespace UTLite
{
    /// <summary>
    /// Base of the items of a select list: the name of the property that holds the item's display
    /// text is given to the constructor.
    /// </summary>
    public class BaseObject
    {
        private readonly string _displayPropertyName;

        public BaseObject(string displayPropertyName)
        {
            _displayPropertyName = displayPropertyName;
        }

        public virtual string UnselectedItemToString() => DisplayText();
        public virtual string SelectedItemToString() => DisplayText();

        private string DisplayText() => GetType().GetProperty(_displayPropertyName)?.GetValue(this)?.ToString() ?? "";
    }

    /// <summary>
    /// A grouping of children (class level, room, school, school group) with its short text and
    /// its sort order.
    /// </summary>
    public class GlobalConfig_GroupForEntity
    {
        public string TextShort_ { get; set; }
        public int Id { get; set; }
        public int Ord { get; set; }
    }
}
