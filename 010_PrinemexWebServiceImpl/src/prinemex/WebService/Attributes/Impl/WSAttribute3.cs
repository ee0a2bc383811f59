namespace Prinemex.WebService.Attributes.Impl
{
    using System;
    using System.Runtime.Serialization;

    using Unity;

    /// <summary>
    /// Struktur "Attribut".
    /// </summary>
    [DataContract]
    public class WSAttribute3 : WSAttribute2, IWSAttribute3, ICloneable
    {
        #region Properties

        /// <summary>
        /// Gets or sets the type of the attribute.
        /// </summary>
        /// <value>
        /// The type of the attribute.
        /// </value>
        public WSAttributeTypes AttributeType { get; set; }

        /// <summary>
        /// Gets or sets the vector details.
        /// </summary>
        /// <value>
        /// The vector details.
        /// </value>
        public IVectorDetails VectorDetails { get; set; }

        /// <summary>
        /// Only DataMember properties belong to a DataContract class's contract, so this property
        /// and the others here are not serialized.
        /// </summary>
        public ITypeSpecificDetails TypeSpecificDetails { get; set; }

        /// <summary>
        /// Gets or sets the maximum size.
        /// </summary>
        public int? MaxSize { get; set; }

        public bool AlwaysModifiable { get; set; }

        public int? PreDigits { get; set; }

        public int? PostDigits { get; set; }
        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="WSAttribute"/> class. 
        /// </summary>
        [InjectionConstructor]
        public WSAttribute3()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WSAttribute"/> class. 
        /// Diiese Instanz wird mit Werten initialisiert.
        ///             </summary>
        ///             <param name="name">Name des Attributs im prinemex-Schema.</param><param name="value">Wert des Attributs.</param>
        public WSAttribute3(string name, object value)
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
        public WSAttribute3(object value, WSValueType type)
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
        public WSAttribute3(string name, object value, WSValueType type)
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
        public WSAttribute3(string name, string displayname, object value, WSValueType type, bool isSystem)
            : base(name, displayname, value, type, isSystem)
        {
        }
        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Erstellt ein neues Object, welches eine Kopie der aktuellen Instanz ist.
        /// </summary>
        /// <returns> Kopie von diesem object. </returns>
        public object Clone()
        {
            // MemberwiseClone keeps the runtime type and shares reference fields, so the details
            // objects are replaced below to keep the copy independent.
            var c = MemberwiseClone() as WSAttribute3;
            if(this.VectorDetails != null)
            {
                // Any assigned details object must implement ICloneable, or this cast throws
                // InvalidCastException.
                c.VectorDetails = ((ICloneable)this.VectorDetails).Clone() as IVectorDetails;
            }

            if(this.TypeSpecificDetails != null)
            {
                // A TypeSpecificDetails2 comes back as a TypeSpecificDetails2, since its Clone
                // also keeps the runtime type.
                c.TypeSpecificDetails = ((ICloneable)this.TypeSpecificDetails).Clone() as ITypeSpecificDetails;
            }

            // Any reference-type fields of the base classes stay shared between the copy and the
            // original.
            return c;
        }

        #endregion
    }
}
