  namespace Garrirel.Integration.Common.Metadata
  {
    /// <summary>
    /// Describes the relationship between the entity and the recipient of the metadata change 
    /// </summary>
    public enum EntityRelationship
    {
      /// <summary>
      /// No relationship
      /// </summary>
      None,

      /// <summary>
      /// Contacts of an activity
      /// </summary>
      ActivityContacts,

      /// <summary>
      /// Advisors
      /// </summary>
      Advisors,

      /// <summary>
      /// Bank accounts
      /// </summary>
      BankAccounts,

      /// <summary>
      /// Banks
      /// </summary>
      Banks,

      /// <summary>
      /// Contacts
      /// </summary>
      Contacts,

      /// <summary>
      /// Partners
      /// </summary>
      Partners,

      /// <summary>
      /// Partnerships
      /// </summary>
      Partnerships,

      /// <summary>
      /// Proprietor
      /// </summary>
      Proprietor,

      /// <summary>
      /// Relationships
      /// </summary>
      Relationships,

      /// <summary>
      /// Officers
      /// </summary>
      Officers,

      /// <summary>
      /// Officerships
      /// </summary>
      Officerships,

      /// <summary>
      /// Registered address
      /// </summary>
      RegisteredAddress,

      /// <summary>
      /// Sole trades
      /// </summary>
      SoleTrades,

      /// <summary>
      /// Trade address
      /// </summary>
      TradeAddress,

      /// <summary>
      /// Trades
      /// </summary>
      Trades,

      /// <summary>
      /// Executors
      /// </summary>
      Executors,

      /// <summary>
      /// Settlors
      /// </summary>
      Settlors,

      /// <summary>
      /// Trustees
      /// </summary>
      Trustees,

      /// <summary>
      /// Beneficiaries
      /// </summary>
      Beneficiaries,

      /// <summary>
      /// Beneficiaryships
      /// </summary>
      Beneficiaryships
    }
  }
