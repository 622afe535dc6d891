using System;

namespace Jallavik.ASM.AssetConfig
{
	/// <summary>
	/// List of AddOn mime types.
	/// </summary>
	public class AddOnMimeList : BaseDataList {
		/// <summary>
		/// AddOnMimeList constructor
		/// </summary>
		public AddOnMimeList()
		{
		}

		/// <summary>
		/// Gets/Sets the List based on an array
		/// </summary>
		public AddOnMime[] Convert {
			get {
				int count = Count;
				AddOnMime[] retVal = new AddOnMime[count];

				for (int i = 0; i < count; i++) {
					retVal[i] = (AddOnMime)this[i];
				}
				return retVal;
			}
			set {
				Clear();
				for (int i = 0; i < value.Length; i++) {
					Add(value[i]);
				}
			}
		}
	}
}
