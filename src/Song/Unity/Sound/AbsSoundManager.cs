/*
 * Base for sound singletons that play named AudioSources found in audioSources or among child
 * objects. Music goes through currentMusics, which is capped at musicCount and evicts the oldest
 * entry. Non-looping music is dropped from that list by a delayed coroutine run on the Handler
 * singleton and guarded by a per-source play counter. Sounds play without a cap; PlaySound
 * restores each source's first-seen volume and cancels any fade that StopSoundFade started.
 */
using Song.Async;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace Song.Unity.Sound
{
    /// <summary>
    /// 音效管理器
    /// </summary>
    public class AbsSoundManager<TInstance> : SingletonScript<TInstance> where TInstance : AbsSoundManager<TInstance>
    {
        /// <summary>
        /// Searched first by GetAudioSource, with child objects as the fallback.
        /// </summary>
        public List<AudioSource> audioSources = new List<AudioSource>();
        public List<AudioSource> currentMusics = new List<AudioSource>();
        /// <summary>
        /// Volume of each source the first time PlaySound or StopSoundFade saw it, used to undo
        /// fades.
        /// </summary>
        Dictionary<AudioSource, float> originVolume = new Dictionary<AudioSource, float>();
        /// <summary>
        /// The fade tween running on each source, killed and removed when that sound plays again.
        /// </summary>
        Dictionary<AudioSource, Tweener> tweenFade = new Dictionary<AudioSource, Tweener>();
        /// <summary>
        /// Plays counted per music source. A delayed stop acts only when no later play of its
        /// source has started, so an earlier playback's delay cannot cut the new one short.
        /// </summary>
        Dictionary<AudioSource, int> musicPlays = new Dictionary<AudioSource, int>();
        /// <summary>
        /// Largest number of music sources tracked in currentMusics at once; playing a fourth stops
        /// the oldest.
        /// </summary>
        protected int musicCount = 3;
        protected int soundCount = 30;
        public virtual bool IsPlaying(string name)
        {
            return IsPlaying(GetAudioSource (name));
        }

        public virtual void PlayMusic(string name)
        {
            PlayMusic(GetAudioSource(name));
        }
        public virtual void StopMusic(string name)
        {
            StopMusic(GetAudioSource(name));
        }
        public virtual void PauseMusic(string name)
        {
            PauseMusic(GetAudioSource(name));
        }
        /// <summary>
        /// Stops each tracked music source but leaves it in currentMusics.
        /// </summary>
        public virtual void StopAllMusic()
        {
            for(int i =0; i < currentMusics.Count; i++)
            {
                currentMusics[i].Stop();
            }
        }
        /// <summary>
        /// Names must match exactly; audioSources is searched first, then direct children only.
        /// Null is returned when nothing matches or the child has no AudioSource, and every caller
        /// here treats null as a no-op.
        /// </summary>
        public AudioSource GetAudioSource(string name)
        {
            for (int i = 0; i < audioSources.Count; i++)
            {
                AudioSource audioSource = audioSources[i];
                if (audioSource.name.Equals(name))
                {
                    
                    return audioSource;
                }
            }
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform source = transform.GetChild(i);
                if (source.name.Equals(name))
                    return source.GetComponent<AudioSource>();
            }
            return null;
        }
        protected bool IsPlaying(AudioSource audioSource)
        {
            if (audioSource == null)
                return false;
            return audioSource.isPlaying;
        }
        /// <summary>
        /// Non-looping music is dropped from currentMusics once its clip length has passed since
        /// its latest play, via a WaitForRealSeconds delay.
        /// </summary>
        public virtual void PlayMusic(AudioSource audioSource)
        {
            if (audioSource == null)
                return;
            // Example: the first play of a source takes its count from 0 to 1 and its delayed stop
            // captures 1; a replay before the delay ends raises the count to 2, so that stop exits
            // without acting.
            int plays;
            musicPlays.TryGetValue(audioSource, out plays);
            musicPlays[audioSource] = plays + 1;
            Enqueue(audioSource, currentMusics, musicCount);
            audioSource.Play();
            // The delay is clip.length, the clip's duration in seconds, counted from this call.
            if (!audioSource.loop)
                StopMusicDelay(audioSource, audioSource.clip.length);
        }
        protected void StopMusic(AudioSource audioSource)
        {
            if (audioSource == null)
                return;
            audioSource.Stop();
            Dequeue(audioSource, currentMusics);
        }
        /// <summary>
        /// The coroutine runs on the Handler singleton, not on this component.
        /// </summary>
        protected void StopMusicDelay(AudioSource audioSource, float delay)
        {
            SingletonScript<Handler>.Instance.StartCoroutineWrapper(StopMusicDelayC(audioSource, delay));
        }
        protected IEnumerator StopMusicDelayC(AudioSource audioSource, float delay)
        {
            // The counter is read before the first yield, when the coroutine starts, so it holds
            // the play that scheduled this stop.
            int play;
            musicPlays.TryGetValue(audioSource, out play);
            yield return new WaitForRealSeconds(delay);
            int latest;
            musicPlays.TryGetValue(audioSource, out latest);
            if (latest != play)
                yield break;
            //停止播放
            StopMusic(audioSource);
        }
        protected void PauseMusic(AudioSource audioSource)
        {
            if (audioSource == null)
                return;
            audioSource.Pause();
        }

        public virtual void PlaySound(string name, bool restart = false)
        {
            PlaySound(GetAudioSource(name), restart);
        }

        /// <summary>
        /// With restart false, a source that is already playing is left alone; with restart true,
        /// it plays again at its stored volume.
        /// </summary>
        public virtual void PlaySound(AudioSource audioSource, bool restart = false)
        {
            if (audioSource == null || (!restart && audioSource.isPlaying))
                return; 
            // The first volume seen is kept for good and overwrites any later volume change on
            // every play.
            if (!originVolume.ContainsKey(audioSource))
            {
                originVolume.Add(audioSource, audioSource.volume);
            }
            // An unfinished fade must be killed first, or it would keep lowering the volume
            // restored below.
            if (tweenFade.ContainsKey(audioSource))
            {
                tweenFade[audioSource].Kill();
                tweenFade.Remove(audioSource);
            }
            
            audioSource.volume = originVolume[audioSource];
            audioSource.Play();
        }

        public virtual void StopSoundFade(string name)
        {

            AudioSource audioSource = GetAudioSource(name);

            if (audioSource != null)
            {
                if (!originVolume.ContainsKey(audioSource))
                {
                    originVolume.Add(audioSource, audioSource.volume);
                }
                // Fades the volume to 0 over one second without stopping the source; the
                // assignment replaces any earlier tween entry, and PlaySound later restores the
                // stored volume.
                tweenFade[audioSource] = audioSource.DOFade(0, 1);
            }

            
        }

        public virtual void StopSound(AudioSource audioSource)
        {
            if (audioSource == null)
                return;
            audioSource.Stop();
        }
        /// <summary>
        /// Unlike StopMusicDelay, no play counter is checked, so the stop happens after delay even
        /// if the sound was restarted in the meantime.
        /// </summary>
        protected void StopSoundDelay(AudioSource audioSource, float delay)
        {
            SingletonScript<Handler>.Instance.StartCoroutineWrapper(StopSoundDelayC(audioSource, delay));
        }
        protected IEnumerator StopSoundDelayC(AudioSource audioSource, float delay)
        {
            yield return new WaitForRealSeconds(delay);
            //停止播放
            StopSound(audioSource);
        }
        public virtual void PauseSound(AudioSource audioSource)
        {
            if (audioSource == null)
                return;
            audioSource.Pause();
        }

        /// <summary>
        /// Skips null input and sources already listed. Example with maxCount 3 and the list A, B,
        /// C: adding D stops A and removes it, leaving B, C, D.
        /// </summary>
        protected void Enqueue(AudioSource audioSource, List<AudioSource> list, int maxCount)
        {
            if (audioSource != null && list != null && !list.Contains(audioSource))
            {
                if (list.Count >= maxCount)
                {
                    AudioSource audioSourceNode = list[0];
                    //停止播放
                    audioSourceNode.Stop();
                    list.Remove(audioSourceNode);
                }
                list.Add(audioSource);
            }
        }
        /// <summary>
        /// Removes the source only if it is listed; stopping it is left to the caller.
        /// </summary>
        protected void Dequeue(AudioSource audioSource, List<AudioSource> list)
        {
            if (audioSource != null && list != null && list.Contains(audioSource))
            {
                list.Remove(audioSource);
            }
        }
    }
}
