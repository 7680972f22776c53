/*
 * Names the single native ad network entry, with an explicit integer value.
 */
using UnityEngine;

public enum NativeAds
{
    ADMOBNATIVEAD = 27
};
