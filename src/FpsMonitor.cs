using UnityEngine;
using System;
using brinenor.unity.extension;
using Song.Unity;

public class FpsMonitor : SingletonScript<FpsMonitor>
{
  
  // Attach this to a UILabel to make a frames/second indicator.
  //
  // It calculates frames/second over each updateInterval,
  // so the display does not keep changing wildly.
  //
  // It is also fairly accurate at very low FPS counts (<10).
  // We do this not by simply counting frames per interval, but
  // by accumulating FPS for each frame. This way we end up with
  // correct overall FPS even if the interval renders something like
  // 5.5 frames.
  public UILabel label;
 
  public float _accum = 0; // FPS accumulated over the interval
  public int _frames = 0; // Frames drawn over the interval
  public float _timeLeft; // Left time for current interval
  public float _updateInterval = 1.0F;
  private void Start ()
  {
    _timeLeft = _updateInterval;
  }
  
  void Update ()
  {
    if(label == null || !Release.openUIDebug)
      return;

    _timeLeft -= Time.deltaTime;
    // Each frame adds its own instant rate from the unscaled frame time, so a paused frame adds
    // a rate too; averaging these gives the shown figure, for example frames at 10 and 30 fps
    // show 20.0.
    _accum += 1f/Time.unscaledDeltaTime;
    ++_frames;

    // Counters reset only after showing, so each reading covers at least one interval.
    if (_timeLeft <= 0.0)
    {
      float fps = _accum / _frames;
      string format = System.String.Format("{0:F1}",fps);
      label.text = format;
      _timeLeft = _updateInterval;
      _accum = 0f;
      _frames = 0;
    }
  }
}
