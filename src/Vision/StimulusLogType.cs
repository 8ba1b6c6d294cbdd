/*
 * Names five stimulus kinds for logs. Under default enum numbering MAX equals 5, their count.
 */
using UnityEngine;
using RALNOFEN.Utility;
using RALNOFEN.Users;
using RALNOFEN.IO.Logging;
using LightJson;
using Study;

namespace Vision {
  public enum StimulusLogType {
    Gabor,
    Shape,
    Gaussian,
    Noise,
    ScratchyNoise,
    MAX,
  }
}
