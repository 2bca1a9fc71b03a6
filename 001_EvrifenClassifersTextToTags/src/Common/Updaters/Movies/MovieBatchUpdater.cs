using Common.Datas;
using Common.SharedObject.Cinemas;
using MongoDB.Driver;

namespace Common.Updaters.Movies
{
    public class MovieBatchUpdater
    {
        /// <summary>
        /// Stores the film over the stored one with its Id.
        /// </summary>
        public void Update(Film film)
        {
            MongoContext.Instance.FilmCollectionFactory.Collection
                .ReplaceOne(Builders<Film>.Filter.Eq(f => f.Id, film.Id), film);
        }
    }
}
