/*
 * Defines an application error record whose date, time, type and messages are all stored as
 * strings, plus a wrapper that holds a list of such records.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
  [DataContract]
  public class AppError
  {
    [DataMember]
    public string ID { get; set; }

    [DataMember]
    public string DeviceID { get; set; }

    [DataMember]
    public string Date { get; set; }

    [DataMember]
    public string Time { get; set; }

    [DataMember]
    public string Type { get; set; }

    [DataMember]
    public string Error { get; set; }

    [DataMember]
    public string ErrorMessage { get; set; }
  }

  public class ListErrors
  {
    /// <summary>
    /// Lines has no initializer, so it stays null until a list is assigned.
    /// </summary>
    [DataMember]
    public List<AppError> Lines { get; set; }
  }
}
