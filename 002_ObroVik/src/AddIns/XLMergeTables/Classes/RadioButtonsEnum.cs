/*
 * Maps enum-like struct keys to DevExpress CheckEdit controls so that a group of check boxes can
 * be read and set as one value.
 */
using System.Collections.Generic;
using ObroVik.AddIns.Common;
using DevExpress.XtraEditors;
using Microsoft.Win32;

namespace ObroVik.AddIns.XLMergeTables.Classes
{
	internal class RadioButtonsEnum<TKey, TValue> where TKey: struct where TValue: CheckEdit
	{
		Dictionary<TKey, TValue> dictionary;

		public TKey Value
		{
			get
			{
				// If no registered editor is checked, the getter returns default(TKey).
				TKey result = default(TKey);
				// Returns the key of the first checked editor in dictionary enumeration order.
				foreach (KeyValuePair<TKey, TValue> kvp in dictionary)
				{
					TValue value = kvp.Value;
					if (value.Checked)
					{
						result = kvp.Key;
						break;
					}
				}
				return result;
			}
			set
			{
				// Throws KeyNotFoundException for a key that was never added. It only checks the
				// chosen editor and does not uncheck the others itself.
				TValue checkEdit = dictionary[value];
				checkEdit.Checked = true;
			}
		}
		
		public RadioButtonsEnum()
		{
			dictionary = new Dictionary<TKey, TValue>();
		}
		
		public void Add(TKey key, TValue value)
		{
			// Uses the indexer, so adding an existing key replaces its editor and does not throw.
			dictionary[key] = value;
		}
	}
}
