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
				AddOnMime[] local;

				local = value;

				Clear();
				for (int i = 0; i < local.Length; i++) {
					Add(local[i]);
				}
			}
		}
	}
}
