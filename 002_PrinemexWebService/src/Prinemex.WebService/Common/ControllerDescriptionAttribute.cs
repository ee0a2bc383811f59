/*
 * Attribute, allowed only on classes, that attaches a free-text description, which is given to the
 * constructor and can be set again afterwards.
 */
using System;

namespace Prinemex.WebService.Common
{
  [AttributeUsage(AttributeTargets.Class)]
  public class ControllerDescriptionAttribute : Attribute
  {
      #region properties
    
    public string Description { get; set; }

    #endregion 

    
    #region constructors
    
    public ControllerDescriptionAttribute( String Description )
    {
    	this.Description = Description;
    }

    #endregion constructors
  }
}
