/*
 * Declares how notifications are set up and sent with a title and a message.
 */
namespace Dashboard_Mobile
{
    public interface INotificationManager
    {
        void Initialize();
        void SendNotification(string title, string message);
    }
}
