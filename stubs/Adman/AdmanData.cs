// Stand-in for the data types of the Adman audio-ad SDK (ad id, state, ad data, user id).
using System.Collections.Generic;

namespace Adman
{
    public enum AdmanState
    {
        Initial, FetchingInfo, ReadyForPlayback, PlaybackStarted, Playing, Paused, PlaybackResumed,
        PlaybackCompleted, PlaybackStopped, PlaybackAction, Rewind, MissingAd, Error
    }

    public class AdmanId
    {
        public AdmanId(int siteId) { }
    }

    public class AdmanData
    {
        public class Resource { public string src; }

        public string urlToNavigateOnClick;
        public Dictionary<string, string[]> stat; // statistics event -> tracking urls
        public Resource banner;
        public Resource sound;

        public override string ToString()
        {
            return string.Format("AdmanData(sound: {0}, banner: {1}, click: {2})",
                sound != null ? sound.src : null, banner != null ? banner.src : null, urlToNavigateOnClick);
        }
    }

    public class UserId
    {
        public string userId;
        public UserId(string userId) { this.userId = userId; }
    }

    public static class UserIdResolver
    {
        // No device id here: unknown until Adman.SetUserId.
        public static UserId resolve() { return new UserId(null); }
    }
}
