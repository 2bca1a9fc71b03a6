/*
 * Gives the code one shared entry to the MongoDB database. The static Instance is built once: it
 * reads the connection URL from the app setting, opens the database named in that URL and wraps
 * the commentators, contributionMoviesProviders and films collections. Each wrapper exposes the
 * driver's collection for finds and writes, and a LINQ queryable for reads. The providers' wrapper
 * adds a query that merges all their tags.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.PersonBases;
using MongoDB.Driver;

namespace Common.Datas
{
    /// <summary>
    /// The site's database, named in the app setting mongo-connection (a MongoDB URL).
    /// </summary>
    public class MongoContext
    {
        /// <summary>
        /// Set by the static initializer on first use; if the constructor throws, that access fails
        /// with a TypeInitializationException, and so does every later one.
        /// </summary>
        public static MongoContext Instance { get; } = new MongoContext();

        public CollectionFactory<Commentator> CommentatorCollectionFactory { get; }

        public ContributionMoviesProviderCollectionFactory ContributionMoviesProviderCollectionFactory { get; }

        public CollectionFactory<Film> FilmCollectionFactory { get; }

        private MongoContext()
        {
            var url = new MongoUrl(ConfigurationManager.AppSettings["mongo-connection"]);
            // The database name comes from the URL's path, so the connection string alone decides
            // which database all three collections live in.
            var database = new MongoClient(url).GetDatabase(url.DatabaseName);
            CommentatorCollectionFactory = new CollectionFactory<Commentator>(database, "commentators");
            ContributionMoviesProviderCollectionFactory = new ContributionMoviesProviderCollectionFactory(database);
            FilmCollectionFactory = new CollectionFactory<Film>(database, "films");
        }
    }

    public class CollectionFactory<T>
    {
        public IMongoCollection<T> Collection { get; }

        public CollectionFactory(IMongoDatabase database, string name)
        {
            Collection = database.GetCollection<T>(name);
        }

        public IQueryable<T> GetCollectionQuery()
        {
            return Collection.AsQueryable();
        }
    }

    public class ContributionMoviesProviderCollectionFactory : CollectionFactory<ContributionMoviesProvider>
    {
        public ContributionMoviesProviderCollectionFactory(IMongoDatabase database)
            : base(database, "contributionMoviesProviders")
        {
        }

        /// <summary>
        /// Every tag of every provider, each once.
        /// </summary>
        public List<string> GetAllTags()
        {
            // Loads every provider into memory and flattens them in process; providers whose Tags
            // is null are skipped, and Distinct compares strings ordinally, so 'Drame' and 'drame'
            // both stay.
            return Collection.Find(FilterDefinition<ContributionMoviesProvider>.Empty).ToList()
                .Where(p => p.Tags != null).SelectMany(p => p.Tags).Distinct().ToList();
        }
    }
}
