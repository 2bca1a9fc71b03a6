/*
 * A stored commentator: its id and the reviews it wrote.
 */
using System.Collections.Generic;
using Common.SharedObject.Critics;
using MongoDB.Bson;

namespace Common.SharedObject.PersonBases
{
    public class Commentator
    {
        public ObjectId Id { get; set; }

        public List<EntityCritics> Critics { get; set; }
    }
}
