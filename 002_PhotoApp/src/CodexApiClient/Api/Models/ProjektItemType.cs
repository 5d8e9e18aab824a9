/*
 * API item kinds, image or voicememo; unlike the local enum, there is no video member.
 */
namespace CodexApiClient.Api.Models
{
    public enum ProjektItemType
    {
        Image,
        Voicememo
    }
}
