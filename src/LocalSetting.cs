/*
 * Holds compile-time constant strings for environment names and a UI identifier.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class LocalSetting 
{
    public const string EVN_NAME = "";
    public const string EVN_STATIC_NAME = "";
    public const string ENV_UIID = "";
}
