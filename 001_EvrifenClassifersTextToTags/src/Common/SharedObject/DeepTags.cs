namespace Common.SharedObject
{
    /// <summary>
    /// A tag found in the reviews of a movie, with the number of reviews that hold it.
    /// </summary>
    public class DeepTags
    {
        public string Label { get; set; }

        public int CountIteration { get; set; }
    }
}
