/*
 * An attribute that holds a string; Value returns the text given to the constructor.
 */
using System;

namespace RenlaBex
{
	public class StringValueAttribute : Attribute
	{
		#region Properties
		
		private string _value;
		
		public StringValueAttribute(string value) 
		{
			_value = value;
		}
		
		public string Value 
		{
			get { return _value; }
		}
		
		#endregion
	}
}
