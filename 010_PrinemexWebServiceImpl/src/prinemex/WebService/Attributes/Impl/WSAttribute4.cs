namespace Prinemex.WebService.Attributes.Impl
{
    using System.Runtime.Serialization;

    using Unity;

    /// <summary>
    /// Struktur "Attribut".
    /// </summary>
    [DataContract]
    public class WSAttribute4 : WSAttribute3, IWSAttribute4
    {
        /// <summary>
        /// Column is the only member added here that is in the data contract; the inherited
        /// WSAttribute3 properties are not. Clone is inherited, so cloning a WSAttribute4 yields a
        /// WSAttribute4 with the same Column string and freshly cloned details objects.
        /// </summary>
        [DataMember]
        public string Column { get; set; }
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="WSAttribute"/> class. 
        /// </summary>
        [InjectionConstructor]
        public WSAttribute4()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WSAttribute"/> class. 
        /// Diiese Instanz wird mit Werten initialisiert.
        ///             </summary>
        ///             <param name="name">Name des Attributs im prinemex-Schema.</param><param name="value">Wert des Attributs.</param>
        public WSAttribute4(string name, object value)
            : this(name, name, value, WSValueType.String, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WSAttribute"/> class. Diiese Instanz
        ///         wird mit Werten initialisiert.
        ///               
        ///         </summary>
        ///
        ///         <param name="value">Wert des Attributs.</param><param name="type">Datentyp des Attributs.</param>
        public WSAttribute4(object value, WSValueType type)
            : this(string.Empty, string.Empty, value, type, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WSAttribute"/> class. Diiese Instanz
        ///         wird mit Werten initialisiert.
        ///               
        ///         </summary>
        ///
        ///         <param name="name">Name des Attributs im prinemex-Schema.</param><param name="value">Wert des Attributs.</param><param name="type">Datentyp des Attributs.
        ///                 </param>
        public WSAttribute4(string name, object value, WSValueType type)
            : this(name, name, value, type, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WSAttribute"/> class. Diiese Instanz
        ///         wird mit Werten initialisiert.
        ///               
        ///         </summary>
        ///
        ///         <param name="name">Name des Attributs im prinemex-Schema.</param><param name="displayname">Anzeigename des Attributs im prinemex-Schema.</param><param name="value">Wert des Attributs.</param>
        /// <param name="type">Datentyp des Attributs.</param>
        /// <param name="isSystem">Gibt an, ob es sich um ein systemattribut handelt oder nicht.
        ///                 </param>
        public WSAttribute4(string name, string displayname, object value, WSValueType type, bool isSystem)
            : base(name, displayname, value, type, isSystem)
        {
        }
        #endregion
    }
}
