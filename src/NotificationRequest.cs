/*
 * Shapes for push notifications: a device registration request and the payload fields read from a
 * notification.
 */
using System;

namespace Cyronex.Volunteers.Phone
{
    public class NotificationRequest
    {
        public Guid PersonId { get; set; }
        public string NotificationId { get; set; }
        public Devices Device { get; set; }
    }

    public class NotificationData
    {
        public string body { get; set; }
        public string ctx { get; set; }
        public string arg { get; set; }
        public string pid { get; set; }
        public string vid { get; set; }
        public string name { get; set; }
    }
}
