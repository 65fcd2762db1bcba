/*
 * Static helpers that test a control with a pluggable predicate, then show or clear an
 * ErrorProvider message beside it.
 */
using System;
using System.Windows.Forms;

namespace Talratix.SecsToTool.Editor
{
	/// <summary>
	/// Form validator class
	/// </summary>
	public sealed class FormValidator
	{
		private FormValidator()
		{
			
		}

		/// <summary>
		/// Runs validator on the control. On failure it sets errMessage on the provider; on success
		/// it clears the message with an empty string. Either way it returns the outcome.
		/// </summary>
		public static bool FieldIsValid(ErrorProvider errNotifier, Control control, string errMessage,ControlValidator validator)
		{
			bool isValid = false ;
			if (!validator(control))
			{
				errNotifier.SetError(control,errMessage);
				isValid = false ;
			}
			else
			{
				errNotifier.SetError(control,"");
				isValid = true ;
			}

			return isValid ;
		}

		public delegate bool ControlValidator(Control control);

		public static bool HasTextValidator(Control control)
		{
			bool isValid = false;
			
			// Whitespace-only text counts as empty.
			if (control.Text.Trim().Length > 0)
				isValid = true;
			
			return isValid ;
		}
	
		public static bool IsNumericValidator(Control control)
		{
			bool isValid = true ;

			return isValid ;
		}
		
	}
}
