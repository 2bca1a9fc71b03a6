/*
 * Finds known tags in critics' comments and stores the frequent ones on each movie. The tag list
 * is loaded once, then movies are processed in parallel: the commentators who reviewed a movie are
 * fetched, and each of their comments on it is matched against every tag. The counts pass through
 * a banned-word filter and a minimum-count filter, and the tags that remain are merged into the
 * movie's DeepTags before the movie is saved. Count dictionaries are per movie; the tag list is
 * only read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using MoreLinq;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Critics;
using Common.SharedObject.PersonBases;
using System.Threading.Tasks;
using Common.Datas;
using Common.Updaters.Movies;
using Evrifen.Service.Utilities;
using Evrifen.Teamcity.Loggers;
using Common;

namespace Evrifen.Classifers.TextToTags
{
    public class CriticsToTagsBuilder : ICriticsToTagsBuilder
    {
        public void Build(List<Cinema> movies)
        {
            if (movies == null) throw new ArgumentNullException("movies");

            // These are compared with the trimmed tag exactly, so a differently cased variant such
            // as "Musique" is not filtered.
            var bannedWords = new List<string> { "musique", "temps", "mode", "folie" };
            List<string> allTags = MongoContext.Instance.ContributionMoviesProviderCollectionFactory.GetAllTags();

            Parallel.ForEach(movies, movie =>
                {
                    try
                    {
                        var result = new Dictionary<string, int>();
                        // On récupere tous les commentaires pour la Movies movie 
                        var commentators = MongoContext.Instance.CommentatorCollectionFactory
                            .GetCollectionQuery()
                            .Where(a => a.Critics.Any(b => b.MovieLink == movie.Link))
                            .ToList();
                        if (!commentators.Any()) return;

                        commentators.ForEach(commentator =>
                            {
                                //On recupere le commentaire relatif à ce film
                                IEnumerable<EntityCritics> comments = commentator.Critics.Where(a => a.MovieLink == movie.Link);

                                //On cherche les tags dans les commentaires!
                                comments.ForEach(comment => allTags.ForEach(tag =>
                                    {
                                        // The tag needs a space on each side, so a tag at the very
                                        // start or end of the text does not match. Each comment
                                        // adds at most one to a tag's count, however often the tag
                                        // appears in it.
                                        if (!Regex.IsMatch(Utility.RemoveBlankSpace(comment.Comment).ToLower(), @"^.* " +
                                                                            Regex.Escape(tag.Trim().ToLower()) + " .*$")) return;
                                        if (!result.ContainsKey(tag.Trim())) result.Add(tag.Trim(), 0);
                                        result[tag.Trim()]++;
                                    }));
                            });

                        if (!result.Any()) return;
                        var updated = false;
                        result.ForEach(item =>
                            {
                                if (bannedWords.Any(a => a == item.Key)) return;


                                // Only tags found in at least four comments are kept: a count of 3
                                // is dropped, and a count of 4 is stored.
                                if (item.Value <= 3) return;

                                if (movie.DeepTags == null)
                                    movie.DeepTags = new List<DeepTags>();
                                updated = true;
                                // An existing tag with the same label has its count replaced, not
                                // added to, so rerunning gives the same values.
                                if (movie.DeepTags.Any(a => a.Label == item.Key))
                                {
                                    DeepTags tag = movie.DeepTags.First(a => a.Label == item.Key);
                                    tag.CountIteration = item.Value;
                                }
                                else
                                    movie.DeepTags.Add(new DeepTags { Label = item.Key, CountIteration = item.Value });
                            });

                        // Nothing is logged or saved when every counted tag was banned or too
                        // rare.
                        if(!updated) return;

                        // DeepTags is non-null here because updated is only set after the list has
                        // been created.
                        Logger.Info(string.Format("movie - {0} - tags : {1}", movie, movie.DeepTags.Count));

                        var batchUpdater = new MovieBatchUpdater();
                        batchUpdater.Update((Film)movie);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex.ToString());
                    }
                });
        }

        protected static readonly IProviderLogger Logger = new TeamcityLogger(
            NLog.LogManager.GetCurrentClassLogger());
    }
}
