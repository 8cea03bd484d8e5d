namespace zaltanix.input
{
    /// <summary>
    /// While the filter is enabled, only the object named clickableObject takes taps.
    /// </summary>
    public class FilteredInputModule
    {
        public bool isFilterEnabled;
        public string clickableObject;
    }
}
