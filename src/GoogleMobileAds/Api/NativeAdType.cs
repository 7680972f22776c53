/*
 * Lists native ad types for the ad API; CustomTemplate is the only member, so it is also the
 * default value 0.
 */
using UnityEngine;

namespace GoogleMobileAds.Api
{
  public enum NativeAdType {
    /// <summary>
    /// A custom template ad.
    /// </summary>
    CustomTemplate
  };
}
