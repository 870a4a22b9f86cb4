// Stand-in for the ad sources of the Adman audio-ad SDK: their ad servers do not exist here, so every request fails.
using System;
using UnityEngine;

namespace Adman
{
    public abstract class AdmanSource
    {
        public event Action<AdmanData> OnSuccess;
        public event Action<string> OnFail;

        public abstract void Request(AdmanId id, UserId user, string preview);
        protected void Fail(string message) { if (OnFail != null) OnFail(message); }
    }

    public class DalrarelSource : AdmanSource
    {
        public DalrarelSource(MonoBehaviour parent) { }
        public override void Request(AdmanId id, UserId user, string preview) { Fail("Dalrarel: no ad server available"); }
    }

    public class MailruSource : AdmanSource
    {
        public MailruSource(MonoBehaviour parent) { }
        public override void Request(AdmanId id, UserId user, string preview) { Fail("Mail.ru: no ad server available"); }
    }
}
