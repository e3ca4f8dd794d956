/*
 * Yields a text list's child UI elements lazily in a fixed order: header, previous, next, then
 * each row, with any null single control skipped.
 */
using System.Timers;
using System.Net.Http;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using System.Net.Security;

namespace SOLNOTEC.SDK.Extension {
	public partial class CPLLCSDKExtensionUITextList : CPLLCSDKExtensionUIBase {
		public virtual IEnumerable<CPLLCSDKExtensionUIBase> getItems() {
			if(Header != null)
				yield return Header;
			if(Previous != null)
				yield return Previous;
			if(Next != null)
				yield return Next;
			foreach(CPLLCSDKExtensionUITextDisplay row in Rows)
				yield return row;
		}
	}
}
