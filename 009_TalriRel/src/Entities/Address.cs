/*
 * Holds one customer address as a data contract, with the customer, city and country references
 * each carried as a small nested object that holds only an ID. The full constructor builds those
 * references from plain IDs and leaves city and country null when no ID is given. The
 * parameterless constructor leaves every member at its default.
 */
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
  [DataContract]
  public class Address
  {
    [DataMember]
    public string ID { get; set; }

    [DataMember]
    public Address.MyCustomer myCustomer { get; set; }

    [DataMember]
    public string CustomerName { get; set; }

    [DataMember]
    public string Description { get; set; }

    [DataMember]
    public string Code { get; set; }

    [DataMember]
    public string Street { get; set; }

    [DataMember]
    public string City { get; set; }

    /// <summary>
    /// Kept next to the free-text City string, and either may be set without the other.
    /// </summary>
    [DataMember]
    public Address.MyCity myCity { get; set; }

    [DataMember]
    public Address.MyCountry myCountry { get; set; }

    [DataMember]
    public string PostalCode { get; set; }

    [DataMember]
    public string Phone1 { get; set; }

    [DataMember]
    public string Phone2 { get; set; }

    [DataMember]
    public string Mobile { get; set; }

    [DataMember]
    public string Email { get; set; }

    [DataMember]
    public string ElectrPayCode { get; set; }
    [DataMember]
    public string Number { get; set; }
    [DataMember]
    public string BranchNumber { get; set; }
    [DataMember]
    public string Latitude { get; set; }
    [DataMember]
    public string Longitude { get; set; }
    [DataMember]
    public bool Active { get; set; }

    public Address()
    {
    }

    /// <summary>
    /// Positional constructor with twenty arguments: CityID sits before PostalCode and CountryID
    /// after BranchNumber, so callers must match this exact order. The lower-case number parameter
    /// feeds Number.
    /// </summary>
    public Address(
      string ID,
      long CustomerID,
      string CustomerName,
      string Description,
      string Code,
      string Street,
      string City,
      string CityID,
      string PostalCode,
      string Phone1,
      string Phone2,
      string Mobile,
      string Email,
      string ElectrPayCode,
      string number,
      string BranchNumber,
      string CountryID,
      string Latitude,
      string Longitude,
      bool Active)
    {
      // The customer wrapper is always created, even when CustomerID is 0, so myCustomer is never
      // null after this constructor.
      this.myCustomer = new Address.MyCustomer();
      this.ID = ID;
      this.myCustomer.ID = CustomerID;
      this.CustomerName = CustomerName;
      this.Description = Description;
      this.Code = Code;
      this.Street = Street;
      this.City = City;
      // A null, empty or whitespace-only CityID such as " " gives a null myCity, not a wrapper
      // with a blank ID. The country check below follows the same rule.
      if (!string.IsNullOrWhiteSpace(CityID))
      {
        this.myCity = new Address.MyCity();
        this.myCity.ID = CityID;
      }
      else
        this.myCity = (Address.MyCity) null;
      if (!string.IsNullOrWhiteSpace(CountryID))
      {
        this.myCountry = new Address.MyCountry();
        this.myCountry.ID = CountryID;
      }
      else
        this.myCountry = (Address.MyCountry) null;
      this.PostalCode = PostalCode;
      this.Phone1 = Phone1;
      this.Phone2 = Phone2;
      this.Mobile = Mobile;
      this.Email = Email;
      this.ElectrPayCode = ElectrPayCode;
      this.Number = number;
      this.BranchNumber = BranchNumber;
      this.Latitude = Latitude;
      this.Longitude = Longitude;
      this.Active = Active;
    }

    [DataContract]
    public class MyCustomer
    {
      [DataMember]
      public long ID { get; set; }
    }

    [DataContract]
    public class MyCity
    {
      [DataMember]
      public string ID { get; set; }
    }

    [DataContract]
    public class MyCountry
    {
      [DataMember]
      public string ID { get; set; }
    }
  }
}
