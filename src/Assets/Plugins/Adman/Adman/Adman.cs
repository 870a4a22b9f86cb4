/*
 * Plays a fetched audio advert with an optional banner image in Unity. Prepare resets earlier ad
 * state and asks the ad sources in list order; a source that fails or returns no data hands off to
 * the next one, and if the last one does too the state becomes MissingAd. A successful source
 * stores the ad data and starts two downloads: the audio through a coroutine and the banner
 * through a loader. Prepared fires once the audio has loaded and the image has finished, whether
 * or not the image succeeded. Play, Pause, Resume, Rewind and Stop drive the audio source and move
 * the state through ChangeState.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Adman {
	sealed public class Adman: AdmanBanner {
		/// <summary>
		/// Load-status values shared by mediaLoaded and imageLoaded; both start at INIT_STATE and
		/// Reset returns them there.
		/// </summary>
		static private readonly int INIT_STATE = 0;
		static private readonly int LOADED = 1;
		static private readonly int ERROR = 2;

		static private readonly string Tag = "Adman";
		static private readonly string Version = "1.3";

		private int mediaLoaded = INIT_STATE;
		private int imageLoaded = INIT_STATE;
		private List<AdmanSource> sources;
		private string preview;
		private AdmanStat stat;
		private AdmanId admanId;
		private AdmanState state;
		private UserId userId;
		private bool autoPlay;

		/// <summary>
		/// Handlers for every source are wired once here, so each later Prepare reuses them rather
		/// than adding new ones.
		/// </summary>
		public Adman ( MonoBehaviour parent, AdmanId id ) : base (parent) {
			Debug.Log ("Version:" + Version);
			sources = new List<AdmanSource> ();
			sources.Add (new DalrarelSource (parent));
			sources.Add (new MailruSource (parent));
			preview = null;
			admanId = id;
			scale = 0.0f;

			userId = UserIdResolver.resolve ();
			state = AdmanState.Initial;

			stat = new AdmanStat (parent);

			ConnectEvents ();
			for (int i = 0; i < sources.Count; i++) {
				ConnectSources (i);
			}
		}

		private void ConnectEvents ()
		{
			OnCompletion += delegate() {
				TogglePlaybackImage (AdmanState.Paused);
				ChangeState (AdmanState.PlaybackCompleted);
			};

			// With autoPlay set, playback starts as soon as the player is prepared, without a
			// separate Play call.
			OnPrepared += delegate() {
				Debug.Log (string.Format ("{0}, player prepared", Tag));
				ChangeState (AdmanState.ReadyForPlayback);
				if (autoPlay) {
					Play ();
				}
			};

			OnClick += delegate() {
				if (data.urlToNavigateOnClick == null)
					return;

				// In web player builds the URL has backslashes and single quotes escaped so it
				// stays inside the JavaScript string literal passed to window.open.
				if (Application.isWebPlayer)
					Application.ExternalEval ("window.open('" + data.urlToNavigateOnClick.Replace ("\\", "\\\\").Replace ("'", "\\'") + "','_blank')");
				else
					Application.OpenURL (data.urlToNavigateOnClick);

				SendStatEvent (AdmanStat.Click);
				//Send Click for image
				if ((data != null) && (data.urlToNavigateOnClick != null)) {
					TouchBanner (data.urlToNavigateOnClick);
				}
			};

			StatEventReached += delegate(string val) {
				stat.Send (val);
			};
			// A PlaybackAction state works as a toggle: Playing pauses, Paused resumes, and any
			// other state calls Play; the early return keeps the other branches from running.
			StateChanged += delegate(AdmanState st) {
				if (st == AdmanState.PlaybackAction) {
					if (state == AdmanState.Playing)
						Pause ();
					else if (state == AdmanState.Paused)
						Resume ();
					else
						Play ();
					return;
				} else if (st == AdmanState.MissingAd) {
					Debug.Log ("Missing ad data. Nothing to show.");
				} else if (st == AdmanState.Rewind) {
					Rewind ();
				}
			};
		}

		/// <summary>
		/// Both closures capture i, so source i passes a failed or empty request to source i+1. For
		/// example, with two sources a failure from source 0 calls Request(1), and a failure from
		/// source 1 sets MissingAd.
		/// </summary>
		private void ConnectSources (int i)
		{
			if (i >= sources.Count)
				return;

			sources [i].OnSuccess += delegate(AdmanData data) {
				if (data == null) {
					Debug.Log (Tag + ", data is null");
					if (i + 1 >= sources.Count) {
						ChangeState (AdmanState.MissingAd);
					} else {
						Request (i + 1);
					}
					return;
				}

				Debug.Log (Tag + ", Resources request completed: " + data.ToString ());
				this.data = data;

				// Stats supplied with the ad data replace the default reporter created in the
				// constructor or in Reset.
				if (data.stat != null) {
					stat = new AdmanStat (parent, data.stat);
				}

				PreparePlayer ();
				if ((data.banner != null) && (data.banner.src != null)) {
					Debug.Log (string.Format ("{0}, Load banner image: {1}", Tag, data.banner.src));
					Loader loader = new Loader (parent);
					// Whichever of image and audio finishes second decides the outcome. With the
					// image done, Prepared runs if the audio has loaded, MissingAd is set if the
					// audio failed, and nothing happens yet if the audio is still loading.
					loader.OnSuccess += delegate(WWW el) {
						Debug.Log (Tag + "Load banner image success");
						image = el.texture;
						imageLoaded = LOADED;
						if (mediaLoaded == LOADED)
							Prepared ();
						if (mediaLoaded == ERROR)
							ChangeState (AdmanState.MissingAd);
					};
					// A failed image does not block playback; it only counts as finished, so the
					// ad can still be prepared with audio alone.
					loader.OnFail += delegate(string msg) {
						imageLoaded = Adman.ERROR;
						Debug.Log (string.Format ("{0}, {1}", Tag, msg));
						if (mediaLoaded == LOADED)
							Prepared ();
						if (mediaLoaded == ERROR)
							ChangeState (AdmanState.MissingAd);
					};
					loader.Get (data.banner.src);
				} else {
					// Without a banner the image counts as loaded at once, so the audio coroutine
					// alone decides when Prepared fires.
					imageLoaded = LOADED;
				}
			};

			sources [i].OnFail += delegate(string msg) {
				Debug.Log (string.Format ("{0}, request fail handler {1}", Tag, msg));
				if (i + 1 >= sources.Count) {
					ChangeState (AdmanState.MissingAd);
				} else {
					Request (i + 1);
				}
			};
		}

		private void PreparePlayer ()
		{
			Debug.Log (Tag + ", prepare player");
			BuildPlayer ();
			parent.StartCoroutine (PrepareAudio ());
		}

		/// <summary>
		/// Downloads the ad audio, decodes it into the audio source, then reports readiness or
		/// failure according to the image's load status.
		/// </summary>
		private IEnumerator PrepareAudio ()
		{
			Debug.Log ("Start downloading source: " + data.sound.src);
			WWW www = new WWW (data.sound.src);
			yield return www;

			if (www.isDone) {
				// A response whose Content-Type contains "xml" is treated as a missing ad rather
				// than as audio.
				if (www.responseHeaders.ContainsKey ("CONTENT-TYPE") && www.responseHeaders ["CONTENT-TYPE"].IndexOf ("xml") > -1) {
					ChangeState (AdmanState.MissingAd);	
					yield break;
				}
			}

			yield return www;
			source.volume = 0.22f;
			// indMp3 holds the position of ".ogg" in the URL; any URL without ".ogg" is decoded as
			// MPEG.
			int indMp3 = data.sound.src.IndexOf (".ogg");
			try {
				bool isMobilePlatform = Application.isMobilePlatform;
				if (indMp3 > -1) {
					source.clip = www.GetAudioClip (false, isMobilePlatform, AudioType.OGGVORBIS);
				} else {
					source.clip = www.GetAudioClip (false, isMobilePlatform, AudioType.MPEG);
				}
			} catch (System.Exception) {
				// A decoding exception marks the audio as failed, but the null-clip check below
				// still runs and may retry.
				mediaLoaded = ERROR;
				Debug.Log ("Failed to open format on this platform");
			}
			yield return source;

			if (source.clip != null) {
				mediaLoaded = LOADED;
				if ((imageLoaded == LOADED) || (imageLoaded == ERROR))
					Prepared ();
			} else {
				// An MP3 URL that yields no clip is retried once with ".mp3" replaced by ".ogg",
				// so "a.mp3" becomes "a.ogg". The retry finds ".ogg", so a second failure sets
				// ERROR instead of looping.
				if (indMp3 == -1 && data.sound.src.IndexOf (".mp3") > -1) {
					data.sound.src = data.sound.src.Replace(".mp3",".ogg");
					mediaLoaded = INIT_STATE;
					PreparePlayer ();
				} else {
					mediaLoaded = ERROR;
					// MissingAd is raised here only if the image has already finished; otherwise
					// the image handler raises it when it sees mediaLoaded is ERROR.
					if ((imageLoaded == LOADED) || (imageLoaded == ERROR))
						ChangeState (AdmanState.MissingAd);		
				}
			}
		}

		public void SetUserId (string userId) 
		{
			this.userId.userId = userId;
		}

		public void ReParent (MonoBehaviour obj)
		{
		}
		
		public string GetVersion ()
		{
			return Version;
		}
		
		/// <summary>
		/// A volume of zero counts as disabled, and Play then moves to Error instead of starting.
		/// </summary>
		public bool IsEnabled () 
		{
			if (source == null) {
				return false;
			}
			return source.volume > 0f;
		}
		
		/// <summary>
		/// Zero clears the preview value, so requests are sent without it; any other number is sent
		/// as its decimal text.
		/// </summary>
		public void SetPreview (int preview)
		{
			if (preview == 0) {
				this.preview = null;
			} else {
				this.preview = preview.ToString ();	
			}
		}

		public bool IsAutoPlay () {
			return autoPlay;
		}

		public void SetAutoPlay (bool state) {
			autoPlay = state;
		}

		public float GetVolume()
		{
			if (source == null) {
				return 0.0f;
			}
			return source.volume;
		}
		
		public void SetVolume (float volume)
		{
			if (source != null) {
				source.volume = volume;
			}
		}
		
		// Return Ad params from resource
		public AdmanData getData ()
		{
			return data;
		}
		
		// Checks is player can prepare for playback now
		public bool CanPrepare ()
		{
			// Uses the same state list as the guard in Prepare, so a true result means Prepare
			// will not throw.
			return !CheckState (
				new AdmanState[] {
					AdmanState.FetchingInfo,
					AdmanState.Playing,
					AdmanState.Paused
				}
			);
		}
		
		// Check if player can start playback now 
		public bool CanPlay ()
		{
			return CheckState (new AdmanState[] {
				AdmanState.ReadyForPlayback,
				AdmanState.PlaybackCompleted, 
				AdmanState.Playing,
				AdmanState.Paused
			});
		}
		
		// Can show banner
		public bool CanShowBanner ()
		{
			return image != null;
		}
		
		// Get current player state
		public AdmanState GetState ()
		{
			return state;
		}
		
		// Prepare player. Set source to ads resource and build audio
		public void Prepare ()
		{
			Prepare(admanId);
		}
		
		// Prepare for loading/playback of an ad
		private void Prepare (AdmanId admanId)
		{
			// Calling Prepare while fetching or playing throws instead of queuing, so check
			// CanPrepare first.
			if (CheckState(
				new AdmanState[] {
					AdmanState.FetchingInfo,
					AdmanState.Playing,
					AdmanState.Paused
				}
			))
				throw new Exception ("Invalid state for prepare");
			
			// clean prev ad state
			Reset ();
			
			// change state
			ChangeState (AdmanState.FetchingInfo);
			
			// request provider for ad params
			Request (0);
		}
		
		private void Request (int i)
		{
			if (i >= sources.Count)
				return;
			sources [i].Request (admanId, userId, preview);
		}
		
		public void Play ()
		{
			// Play does nothing without an audio source, and does nothing in any state other than
			// Paused, ReadyForPlayback or PlaybackCompleted.
			if (source == null)
				return;
			if (CheckState (AdmanState.Paused)) {
				Resume ();
			} else if (CheckState (
				new AdmanState[] {
					AdmanState.ReadyForPlayback,
					AdmanState.PlaybackCompleted
				}
			)) {
				if (!IsEnabled ()) {
					ChangeState (AdmanState.Error);
					return;
				}
				source.time = 0.0f;
				Debug.Log (Tag + ", Playback now started");
				// PlaybackStarted is raised briefly before Playing so listeners see the start; the
				// stored state ends as Playing.
				ChangeState (AdmanState.PlaybackStarted);
				ChangeState (AdmanState.Playing);
				TogglePlaybackImage (AdmanState.Playing);
				source.Play ();
				
				StartPlayProgressUpdater ();
            }
        }

        public void Pause ()
        {
			if (source != null) {
				source.Pause ();
				ChangeState (AdmanState.Paused);
				TogglePlaybackImage (AdmanState.Paused);
			}
        }

        public void Resume ()
        {
			if (source != null) {
				ChangeState (AdmanState.PlaybackResumed);
				ChangeState (AdmanState.Playing);
				source.UnPause ();
				TogglePlaybackImage (AdmanState.Playing);
				
				StartPlayProgressUpdater ();
			}
        }

        public void Rewind ()
        {
            if (CheckState(new AdmanState[] { AdmanState.Playing, AdmanState.Paused, AdmanState.PlaybackCompleted }) && (source != null))
            {
                source.time = 0;
                positionValue = 0;
				TogglePlaybackImage(AdmanState.Playing);
				source.Play();

                // Rewinding while already Playing only restarts the audio. From Paused or
                // PlaybackCompleted it also raises Rewind and then Playing and restarts progress
                // updates. If the state event calls Rewind back, the stored state is already
                // Rewind by then, so the nested call does nothing.
                if (!CheckState(AdmanState.Playing))
                {
                    ChangeState(AdmanState.Rewind);
                    ChangeState(AdmanState.Playing);

                    StartPlayProgressUpdater();
                }
            }
        }

        public void Stop()
        {
            if (CheckState(new AdmanState[] { AdmanState.Playing, AdmanState.Paused }) && source != null)
            {
				if (source.isPlaying) {
					source.Stop ();
				}
				TogglePlaybackImage (AdmanState.Paused);
				ChangeState(AdmanState.PlaybackStopped);
            }
        }

        private void ChangeState(AdmanState state)
        {
            // The field is set before the event is raised, so handlers that read the state see the
            // new value.
            this.state = state;
            ChangeAdmanState(state);
        }

        public bool CheckState(AdmanState state)
        {
            return this.state.Equals(state);
        }

        /// <summary>
        /// Returns true if the current state equals any entry; an empty array gives false.
        /// </summary>
        public bool CheckState(AdmanState[] state)
        {
            List<AdmanState> vals = new List<AdmanState>(state);

            for (int i = 0; i < state.Length; ++i)
            {
                if (this.state.Equals(vals[i]))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Stops the audio and drops the clip, ad data, image and per-ad stats. It also clears both
        /// load flags and returns to Initial, so the next Prepare starts from scratch.
        /// </summary>
        public void Reset()
        {
            Debug.Log(string.Format("{0}, reset", Tag));

            if (source != null)
            {
				Debug.Log (Tag + ", audio released");
				if (source.isPlaying) {
					source.Stop();
				}
				source.clip = null;
            }

            data = null;
            stat = new AdmanStat (parent);
            mediaLoaded = INIT_STATE;
            imageLoaded = INIT_STATE;
            positionValue = 0;
			image = null;
			Debug.Log ("Clean banner image");
			ChangeState(AdmanState.Initial);
        }

        public void Show()
		{

			// Nothing is shown without ad data that has a banner or a sound; otherwise it draws at
			// position 0,0 on layer 0 in the "UI" sorting layer.
			if (data == null) return;
			if ( (data.banner == null) && (data.sound == null) ) return;
			Show(0, 0, 0, "UI");
		}

		public void Show(int x, int y, int layer, string sortingLayer)
		{
            ShowBanner(x, y, layer, sortingLayer);
		}
	}
}
