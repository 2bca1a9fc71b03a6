using System.Collections.Generic;
using MongoDB.Bson;

namespace Common.SharedObject
{
    /// <summary>
    /// A provider of contributed movies, with the tags it offers.
    /// </summary>
    public class ContributionMoviesProvider
    {
        public ObjectId Id { get; set; }

        public List<string> Tags { get; set; }
    }
}
