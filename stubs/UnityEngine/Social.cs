// Stand-in for UnityEngine.SocialPlatforms.GameCenter, which a shop script names in a using
// directive and does not call.
namespace UnityEngine.SocialPlatforms.GameCenter
{
    public class GameCenterPlatform
    {
    }
}
