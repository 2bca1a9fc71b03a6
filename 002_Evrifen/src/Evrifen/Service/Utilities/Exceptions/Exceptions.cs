/*
 * Builds the messages for exceptions that report a missing movie, series, season, episode, person,
 * post, ranking, critic, role note or comment. Each class derives directly from Exception. Each
 * has a parameterless constructor, which keeps the base default message, plus one or two
 * constructors that format the message from the ids of the missing item and its parents. Callers
 * must pass ids in the parameter order, which for several classes differs from the order the ids
 * appear in the message.
 */
using System;

namespace Evrifen.Service.Utilities.Exceptions
{
    /// <summary>
    /// Example: id "42" gives "Movie with id 42 doesn't exist".
    /// </summary>
    public class MovieNotExistException : Exception
    {
        public MovieNotExistException()
        {
        }

        public MovieNotExistException(string id) : base($"Movie with id {id} doesn't exist")
        {
        }
    }
    /// <summary>
    /// Takes the critic id first, then the movie id, in the same order the message uses them.
    /// </summary>
    public class MovieCriticNotExistException : Exception
    {
        public MovieCriticNotExistException()
        {
        }

        public MovieCriticNotExistException(string criticId, string movieId)
            : base($"critic {criticId} for movie {movieId} does longer exist")
        {
        }
    }

    /// <summary>
    /// Takes the role note id first, then the movie id, matching the message order.
    /// </summary>
    public class MovieRoleNoteNotExistException : Exception
    {
        public MovieRoleNoteNotExistException()
        {
        }

        public MovieRoleNoteNotExistException(string rolenoteid, string movieId)
            : base($"role note {rolenoteid} for movie {movieId} does longer exist")
        {
        }
    }

    /// <summary>
    /// Takes series, season and episode after the role note id, but the message names the episode,
    /// then the season, then the series.
    /// </summary>
    public class EpisodeRoleNoteNotExistException : Exception
    {
        public EpisodeRoleNoteNotExistException()
        {
        }

        public EpisodeRoleNoteNotExistException(string rolenoteid, string seriesId, string seasonId, string episodeId)
            : base(
                $"role note {rolenoteid} for episode {episodeId} for season {seasonId} for series {seriesId} does longer exist")
        {
        }
    }

    /// <summary>
    /// Takes the critic id, then the series id.
    /// </summary>
    public class SeriesCriticNotExistException : Exception
    {
        public SeriesCriticNotExistException()
        {
        }

        public SeriesCriticNotExistException(string criticId, string seriesId)
            : base($"critic {criticId} for movie {seriesId} does longer exist")
        {
        }
    }

    /// <summary>
    /// The movie id comes first in the parameters but second in the message: ("m1", "c9") gives
    /// "comment with id c9 of movie m1 doesn't exist".
    /// </summary>
    public class CommentMovieNotExistException : Exception
    {
        public CommentMovieNotExistException()
        {
        }

        public CommentMovieNotExistException(string movieId, string commentId)
            : base($"comment with id {commentId} of movie {movieId} doesn't exist")
        {
        }
    }

    /// <summary>
    /// Parameters run critic, movie, comment, while the message starts with the comment id.
    /// </summary>
    public class CommentMovieCriticNotExistException : Exception
    {
        public CommentMovieCriticNotExistException()
        {
        }

        public CommentMovieCriticNotExistException(string criticId, string movieId, string commentId)
            : base($"comment with id {commentId} of critic {criticId} of movie {movieId} doesn't exist")
        {
        }
    }

    /// <summary>
    /// Parameters run role note, movie, comment, while the message starts with the comment id.
    /// </summary>
    public class CommentMovieRoleNoteCriticNotExistException : Exception
    {
        public CommentMovieRoleNoteCriticNotExistException()
        {
        }

        public CommentMovieRoleNoteCriticNotExistException(string rolenoteid, string movieId, string commentId)
            : base($"comment with id {commentId} of role note {rolenoteid} of movie {movieId} doesn't exist")
        {
        }
    }

    /// <summary>
    /// Takes five ids; the message lists them from the comment outward: comment, role note,
    /// episode, season, series.
    /// </summary>
    public class CommentEpisodeRoleNoteCriticNotExistException : Exception
    {
        public CommentEpisodeRoleNoteCriticNotExistException()
        {
        }

        public CommentEpisodeRoleNoteCriticNotExistException(string rolenoteid, string seriesId, string seasonId,
            string episodeId,
            string commentId)
            : base(
                $"comment with id {commentId} of role note {rolenoteid} of episode {episodeId} of season {seasonId} of series {seriesId} doesn't exist")
        {
        }
    }

    /// <summary>
    /// Same parameter list as the class above, but the message calls the first argument a category
    /// note.
    /// </summary>
    public class CommentEpisodeCategoryNoteExistException : Exception
    {
        public CommentEpisodeCategoryNoteExistException()
        {
        }

        public CommentEpisodeCategoryNoteExistException(string rolenoteid, string seriesId, string seasonId,
            string episodeId,
            string commentId)
            : base(
                $"comment with id {commentId} of category note {rolenoteid} of episode {episodeId} of season {seasonId} of series {seriesId} doesn't exist")
        {
        }
    }

    /// <summary>
    /// Parameters run critic, series, comment, and the comment id leads the message.
    /// </summary>
    public class CommentSeriesCriticNotExistException : Exception
    {
        public CommentSeriesCriticNotExistException()
        {
        }

        public CommentSeriesCriticNotExistException(string criticId, string seriesId, string commentId)
            : base($"comment with id {commentId} of critic {criticId} of series {seriesId} doesn't exist")
        {
        }
    }

    /// <summary>
    /// The single value may be a link or an id; the message reports it either way.
    /// </summary>
    public class PersonNotExistException : Exception
    {
        public PersonNotExistException()
        {
        }

        public PersonNotExistException(string value)
            : base($"Person with link or id {value} doesn't exist")
        {
        }
    }

    /// <summary>
    /// Takes the person id first and the comment id second; the message reverses them.
    /// </summary>
    public class CommentPersonNotExistException : Exception
    {
        public CommentPersonNotExistException()
        {
        }

        public CommentPersonNotExistException(string personId, string commentId)
            : base($"comment with id {commentId} of person {personId} doesn't exist")
        {
        }
    }

    /// <summary>
    /// Takes a user id, which the message presents as the UserRanking id.
    /// </summary>
    public class UserRankingNotExistException : Exception
    {
        public UserRankingNotExistException()
        {
        }

        public UserRankingNotExistException(string userId)
            : base($"UserRanking with id {userId} doesn't exist")
        {
        }
    }

    /// <summary>
    /// Example: id "p7" gives "Post with id p7 doesn't exist".
    /// </summary>
    public class PostNotExistException : Exception
    {
        public PostNotExistException()
        {
        }

        public PostNotExistException(string userPostId) : base($"Post with id {userPostId} doesn't exist")
        {
        }
    }

    /// <summary>
    /// Takes the user id first and the post id second; the message names the post before the user.
    /// </summary>
    public class UserPostNotExistException : Exception
    {
        public UserPostNotExistException()
        {
        }

        public UserPostNotExistException(string userId, string userPostId)
            : base($"UserPost with id {userPostId} for user {userId} doesn't exist")
        {
        }
    }

    /// <summary>
    /// Example: id "s1" gives "Series with id s1 doesn't exist".
    /// </summary>
    public class SeriesNotExistException : Exception
    {
        public SeriesNotExistException()
        {
        }

        public SeriesNotExistException(string seriesId) : base($"Series with id {seriesId} doesn't exist")
        {
        }
    }

    /// <summary>
    /// Takes the ranking id first and the comment id second; the comment id leads the message.
    /// </summary>
    public class UserRankingCommentNotExistException : Exception
    {
        public UserRankingCommentNotExistException()
        {
        }

        public UserRankingCommentNotExistException(string userRankingId, string commentId)
            : base($"comment with id {commentId} of userRanking {userRankingId} doesn't exist")
        {
        }
    }

    /// <summary>
    /// Takes the post id first and the comment id second; the comment id leads the message.
    /// </summary>
    public class UserPostCommentNotExistException : Exception
    {
        public UserPostCommentNotExistException()
        {
        }

        public UserPostCommentNotExistException(string userPostId, string commentId)
            : base($"comment with id {commentId} of userPost {userPostId} doesn't exist")
        {
        }
    }

    /// <summary>
    /// Takes the series id first and the comment id second; the comment id leads the message.
    /// </summary>
    public class CommentSeriesNotExistException : Exception
    {
        public CommentSeriesNotExistException()
        {
        }

        public CommentSeriesNotExistException(string seriesId, string commentId)
            : base($"comment with id {commentId} of series {seriesId} doesn't exist")
        {
        }
    }

    /// <summary>
    /// Takes series, season, episode, comment; the message reads from the comment out to the
    /// series.
    /// </summary>
    public class CommentEpisodeNotExistException : Exception
    {
        public CommentEpisodeNotExistException()
        {
        }

        public CommentEpisodeNotExistException(string seriesId, string seasonId, string episodeId, string commentId)
            : base($"comment with id {commentId} of episode {episodeId} of season {seasonId} of series {seriesId} doesn't exist")
        {
        }
    }
    /// <summary>
    /// Takes series, season, comment; the message reads from the comment out to the series.
    /// </summary>
    public class CommentSeasonNotExistException : Exception
    {
        public CommentSeasonNotExistException()
        {
        }

        public CommentSeasonNotExistException(string seriesId, string seasonId, string commentId)
            : base($"comment with id {commentId} of season {seasonId} of series {seriesId} doesn't exist")
        {
        }
    }

    /// <summary>
    /// Two overloads, chosen by the second argument's type: a string is read as a season id, an int
    /// as a position.
    /// </summary>
    public class SeasonNotExistException : Exception
    {
        public SeasonNotExistException()
        {
        }

        public SeasonNotExistException(string seriesId, string seasonId) : base($"Season with id {seasonId} for series {seriesId} doesn't exist")
        {
        }

        /// <summary>
        /// Example: ("s1", 3) gives "Season with position 3 for series s1 doesn't exist".
        /// </summary>
        public SeasonNotExistException(string seriesId, int seasonPosition) : base(
            $"Season with position {seasonPosition} for series {seriesId} doesn't exist")
        {
        }
    }

    /// <summary>
    /// The overload is picked by argument types. For example, ("s1", 2, 5) selects the position
    /// form and gives "episode 5 for Season 2 for series s1 doesn't exist".
    /// </summary>
    public class EpisodeNotExistException : Exception
    {
        public EpisodeNotExistException()
        {
        }

        public EpisodeNotExistException(string seriesId, string seasonId, string episodeId) : base(
            $"episode {episodeId} for Season {seasonId} for series {seriesId} doesn't exist")
        {
        }

        public EpisodeNotExistException(string seriesId, int seasonPosition, int episodePosition) : base(
            $"episode {episodePosition} for Season {seasonPosition} for series {seriesId} doesn't exist")
        {
        }
    }
}
