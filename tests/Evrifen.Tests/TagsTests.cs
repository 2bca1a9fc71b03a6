/*
 * Runs CriticsToTagsBuilder.Build through MongoContext.Instance against the MongoServer.Server
 * that MongoFixture starts once for the class. Each test inserts a film, stores provider tags and
 * commentators whose reviews point at the film's Link, calls Build, and reads the film back to
 * compare its DeepTags as a label-to-count dictionary. Nothing is deleted between tests, so
 * providers and reviews from one test stay visible to the next; the films are kept apart by
 * distinct links.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common.Datas;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Critics;
using Common.SharedObject.PersonBases;
using Evrifen.Classifers.TextToTags;
using MongoDB.Driver;
using Xunit;

namespace Evrifen.Tests
{
    /// <summary>
    /// Starts the MongoDB stand-in on the port of the tests' mongo-connection, with a fresh dbpath.
    /// </summary>
    public sealed class MongoFixture : IDisposable
    {
        /// <summary>
        /// An empty temp dbpath means the server starts with no stored collections.
        /// </summary>
        private readonly MongoServer.Server _server =
            new MongoServer.Server(27018, Directory.CreateTempSubdirectory("mongo").FullName);

        public MongoFixture()
        {
            _server.Start();
        }

        public void Dispose()
        {
            _server.Stop();
        }
    }

    public class TagsTests : IClassFixture<MongoFixture>
    {
        private static readonly MongoContext Context = MongoContext.Instance;

        /// <summary>
        /// Stores the tags and one commentator a comment, each comment about the given film.
        /// </summary>
        private static void Store(string[] tags, string link, IEnumerable<string> comments)
        {
            Context.ContributionMoviesProviderCollectionFactory.Collection.InsertOne(
                new ContributionMoviesProvider { Tags = tags.ToList() });
            Context.CommentatorCollectionFactory.Collection.InsertMany(comments.Select(c => new Commentator
            {
                Critics = new List<EntityCritics> { new EntityCritics { MovieLink = link, Comment = c } }
            }));
        }

        /// <summary>
        /// Single throws if the film is missing or stored twice.
        /// </summary>
        private static Dictionary<string, int> StoredTags(Film film) =>
            Context.FilmCollectionFactory.Collection.Find(f => f.Id == film.Id).Single()
                .DeepTags.ToDictionary(t => t.Label, t => t.CountIteration);

        [Fact]
        public void BuildSavesTheTagsFoundInTheFilmsReviews()
        {
            var film = new Film { Link = "/films/rio-bravo" };
            Context.FilmCollectionFactory.Collection.InsertOne(film);
            Store(new[] { "western" }, film.Link, Enumerable.Repeat("un western culte", 4));

            new CriticsToTagsBuilder().Build(new List<Cinema> { film });

            Assert.Equal(new Dictionary<string, int> { ["western"] = 4 }, StoredTags(film));
        }

        [Fact]
        public void BuildKeepsOnlyTheTagsThatPassItsRules()
        {
            var film = new Film
            {
                Link = "/films/le-grand-bleu",
                DeepTags = new List<DeepTags> { new DeepTags { Label = "drame", CountIteration = 10 } }
            };
            Context.FilmCollectionFactory.Collection.InsertOne(film);
            var cinema = new Cinema { Link = "/cinemas/rex" };
            Store(new[] { "drame", "comique", "musique", "debut", "fin", " voyage " }, film.Link,
                Enumerable.Range(0, 4).Select(i =>
                    $"debut du drame {(i == 0 ? "drame " : "")}{(i < 3 ? "comique " : "")}et musique\n\n  voyage   fin"));
            // The cinema is never inserted; it goes to Build with its own drame reviews to show
            // they stay apart from the film's.
            Store(new[] { "drame" }, cinema.Link, Enumerable.Repeat("un drame triste", 4));

            new CriticsToTagsBuilder().Build(new List<Cinema> { cinema, film });

            // Traced from the inputs: all four reviews hold drame (the first one twice), musique,
            // debut, fin and voyage, and only the first three hold comique. The result keeps drame
            // and voyage at 4, so the stored drame 10 is replaced, a repeat inside one review
            // counts once, and the padded ' voyage ' tag comes back trimmed. The cinema's drame
            // reviews are not added to the film.
            Assert.Equal(new Dictionary<string, int> { ["drame"] = 4, ["voyage"] = 4 }, StoredTags(film));
        }
    }
}
