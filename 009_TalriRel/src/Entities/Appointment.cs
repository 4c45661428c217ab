/*
 * Internal data contract for one calendar entry: start and end times, subject, status and label
 * codes, recurrence and reminder text, and the customer and user it belongs to as string IDs. It
 * has no constructor and no logic, and every member is a settable property.
 */
using System;
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
  [DataContract]
  internal class Appointment
  {
    [DataMember]
    public bool IsInserted { get; set; }

    [DataMember]
    public DateTime StartTime { get; set; }

    [DataMember]
    public DateTime EndTime { get; set; }

    [DataMember]
    public string Subject { get; set; }

    [DataMember]
    public int Status { get; set; }

    [DataMember]
    public string Description { get; set; }

    [DataMember]
    public int Label { get; set; }

    [DataMember]
    public string Location { get; set; }

    [DataMember]
    public bool AllDay { get; set; }

    /// <summary>
    /// Status, Label and EventType are plain ints, and their allowed values are not defined here.
    /// </summary>
    [DataMember]
    public int EventType { get; set; }

    [DataMember]
    public string TimeBeforeStart { get; set; }

    [DataMember]
    public string ContactInfo { get; set; }

    [DataMember]
    public string RecurrenceInfo { get; set; }

    [DataMember]
    public string ReminderInfo { get; set; }

    [DataMember]
    public string CustomerID { get; set; }

    [DataMember]
    public string UserID { get; set; }

    [DataMember]
    public string ID { get; set; }
  }
}
