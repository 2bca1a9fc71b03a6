namespace Common.SharedObject.Critics
{
    /// <summary>
    /// A review, tied to its movie by the movie's Link.
    /// </summary>
    public class EntityCritics
    {
        public string MovieLink { get; set; }

        public string Comment { get; set; }
    }
}
