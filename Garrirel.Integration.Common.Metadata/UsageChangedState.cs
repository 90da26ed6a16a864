  namespace Garrirel.Integration.Common.Metadata
  {
    /// <summary>
    /// Describes how the usage of the entity relative to the recipient has changed
    /// </summary>
    /// <remarks>
    /// <para>
    /// The value of <see cref="IMetadataItem.Usage"/> indicates the usage is one or more of 
    /// <see cref="IMetadataItem.RelationshipType"/>, preference and effectivity, that is
    /// </para>
    /// <para>
    /// <list type="bullet">
    /// <item>
    /// <description>the relationship with the source</description>
    /// </item>
    /// <item>
    /// <description>whether the entity is preferred</description>
    /// </item>
    /// <item>
    /// <description>effectivity.</description>
    /// </item>
    /// </list>
    /// </para>
    /// <para>
    /// This enumeration applies to the way that the usage changes and is not part of an attribute 
    /// for <see cref="IMetadataItem.Usage"/>.
    /// </para>
    /// </remarks>
    public enum UsageChangedState
    {
      /// <summary>
      /// The primary key of the usage record is unchanged and there is no change in the usage
      /// </summary>
      NoChange = 0x0001,

      /// <summary>
      /// The primary key of the usage entity is added to the remote database
      /// </summary>
      Added = 0x0002,

      /// <summary>
      /// The primary key of the usage entity no longer exists in the remote database
      /// </summary>
      Removed = 0x0004,

      /// <summary>
      /// Now used
      /// </summary>
      NowUsed = 0x0005,

      /// <summary>
      /// No longer used
      /// </summary>
      NoLongerUsed = 0x0006
    }
  }
