/*
 * Contract for building tags from critics' comments and updating each given movie.
 */
using System.Collections.Generic;
using Common.SharedObject.Cinemas;

namespace Evrifen.Classifers.TextToTags
{
    public interface ICriticsToTagsBuilder
    {
        void Build(List<Cinema> movies);
    }
}
