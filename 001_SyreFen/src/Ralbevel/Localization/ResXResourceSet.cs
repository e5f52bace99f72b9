/*
 * Looks up resource values by name in the base Table and casts them to string, turning a failed
 * cast into an InvalidOperationException. The case-insensitive overload tries an exact lookup
 * first. Only on a miss does it build an OrdinalIgnoreCase copy of Table, once, and cache it in
 * caseInsensitiveTable. A null Table is reported as an ObjectDisposedException.
 */
using System;
using System.Collections;
using System.Resources;
namespace Ralbevel.Localization {
	public partial class ResXResourceSet : ResourceSet {
		private Hashtable caseInsensitiveTable;
		public override Type GetDefaultReader() {
			return Type.GetTypeFromHandle(global::CFJHKEAEFBAMNECACBCDONAKCBAEICAFJPEJ.BCHCEJPMLONOGNCJOEEGHKPABFGJEHLOOBAD.FEBLPHCMFCKJCGKJKIAAMMLMOALGHNEJFBOM(0x0200004E));
		}
		public override string GetString(string name) {
			object c = GetObjectInternal(name);
			try {
				// A missing key gives null, and casting null succeeds, so the method returns null
				// rather than throwing.
				return (string)c;
			} catch (InvalidCastException) {
				throw new InvalidOperationException(GetText(15166));
			}

		}

		public override string GetString(string name, bool ignoreCase) {
			object c = GetObjectInternal(name);
			string e;
			try {
				e = (string)c;
			} catch (InvalidCastException) {
				throw new InvalidOperationException(GetText(15166));
			}

			// An exact hit is returned, and so is a miss when case must match. Only a miss with
			// ignoreCase set falls through.
			if (e != null || !ignoreCase) {
				return e;
			}

			c = GetCaseInsensitiveObjectInternal(name);
			try {
				return (string)c;
			} catch (InvalidCastException) {
				throw new InvalidOperationException(GetText(15166));
			}
		}
		private object GetObjectInternal(string c) {
			if (c == null) {
				throw new ArgumentNullException(GetText(10728));
			}

			Hashtable e = Table;
			if (e == null) {
				throw new ObjectDisposedException((string)null, GetText(14324));
			}

			return e[c];
		}
		private object GetCaseInsensitiveObjectInternal(string c) {
			Hashtable e = Table;
			if (e == null) {
				throw new ObjectDisposedException((string)null, GetText(14324));
			}

			Hashtable h = caseInsensitiveTable;
			if (h == null) {
				// Built on first use and reused afterwards, so the copy reflects Table as it stood
				// then.
				h = new Hashtable(StringComparer.OrdinalIgnoreCase);
				IDictionaryEnumerator k = e.GetEnumerator();
				while (k.MoveNext()) {
					// Hashtable.Add throws when two keys differ only in case, e.g. "Title" and
					// "title".
					h.Add(k.Key, k.Value);
				}
				caseInsensitiveTable = h;
			}

			return h[c];
		}
		private static string GetText(int id) {
			return global::Photomizer3.Resources.StringTable.Get(id);
		}
	}
}
