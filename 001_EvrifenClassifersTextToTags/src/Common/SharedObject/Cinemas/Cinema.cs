using System.Collections.Generic;
using MongoDB.Bson;

namespace Common.SharedObject.Cinemas
{
    public class Cinema
    {
        public ObjectId Id { get; set; }

        public string Link { get; set; }

        public List<DeepTags> DeepTags { get; set; }

        public override string ToString()
        {
            return Link;
        }
    }

    /// <summary>
    /// The cinemas stored in the films' collection.
    /// </summary>
    public class Film : Cinema
    {
    }
}
