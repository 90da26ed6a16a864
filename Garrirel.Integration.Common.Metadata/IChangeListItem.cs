  using System;

  namespace Garrirel.Integration.Common.Metadata
  {
    /// <summary>
    /// A single instance of IMetadataItem decorated with the date it has changed and an indication
    /// of the nature of any change compared to the previous IMetadataItem instance
    /// </summary>
    /// <remarks>
    /// <para>
    /// It is a consequence of the distribtued nature of the project that the state of any change 
    /// is difficult to know, but it is the subject entity of the message that has knowledge about
    /// the transport of metadata from the connector in a connector source to the connector in the 
    /// database server and it is the database server that has information about the state of the 
    /// entities that comprise metadata. 
    /// </para>
    /// <para>
    /// The solution to this is that whichever component is dealing with this interface has a major 
    /// role in marking the metadata with the state of the data on the practice products and 
    /// metadata on the middleware database server.
    /// </para>
    /// </remarks>
    public interface IChangeListItem
      : IMetadataItem
    {
      /// <summary>
      ///  Date when the metadata was changed
      /// </summary>
      /// <remarks>
      /// <para>
      /// The accuracy and reliability of this date is largely dependent on the implementation of the
      /// metadata connector in the domain service. For example in the simplest implementation of a
      /// connector then the value of the property would be <see cref="DateTime.Now"/> as at the 
      /// time the metadata was included ready for transport.
      /// </para>
      /// <para>
      /// Some database technologies with triggers or a mechanism such as a "NOTIFY" interface such 
      /// as <a href="http://www.faqs.org/docs/psqlprog/libpq-notify.html">Postgres</a>, this value
      /// may be closer to the time a the change to the entity occured. 
      /// </para>
      /// </remarks>
      DateTime NewDate { get; set;}

      /// <summary>
      /// Reason why the change was not successfully resolved
      /// </summary>
      string Reason { get; set;}

      /// <summary>
      /// Indication of the state of the local entity compared to the remote entity
      /// </summary>
      DataChangedState DataChange { get; set;}

      /// <summary>
      /// Indication of the how the usage of the entity has changed
      /// </summary>
      UsageChangedState UsageChange { get; set;}

      /// <summary>
      /// Indication of the success of resolving local entities
      /// </summary>
      SuccessState Succeeded { get; set; }

      /// <summary>
      /// Indication of whether the metadata has been resolved to entities locally
      /// </summary>
      /// <remarks>
      /// In addition the determination of resolution is influenced by the methods by which
      /// metadata is permitted to be resolved to entities. If the metadata does not contain an item
      /// for the establishment of the existence of a relationship then such a relationship must be
      /// carried out independently.
      /// </remarks>
      EntityResolution Resolution
      {
        // EntityResolution.OK has the value 0, so an implementation backed by an uninitialised
        // field starts at OK. IChangeList.HasResolveItems reports items set to Resolve, so an item
        // left at Resolve keeps that flag true.
        get;
        set;
      }
    } 
  }
