/*
 * Notification names in the SDK namespace, matching the global NotificationName members.
 */
namespace Norvario.SDK
{
    public enum NotificationName
    {
        RefreshGlod,
        RefreshLanguage
    }
}
