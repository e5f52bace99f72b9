/*
 * Resolves localized strings by keeping one resource set per five-character culture name in a
 * table guarded by a static lock. GetString(name, culture) first asks InternalGetResourceSet for
 * that culture's set. On a miss it climbs the Parent chain until it reaches the invariant culture
 * or LCID 1033, querying each distinct set once. The static constructor creates the lock object
 * that every lookup depends on.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Resources;
using System.Threading;
namespace Ralbevel.Localization {
	public sealed class ResXResourceManager : ResourceManager, IDisposable {
		private static object syncRoot;
		private Hashtable resourceSets;
		protected override ResourceSet InternalGetResourceSet(CultureInfo culture, bool createIfNotExists, bool tryParents) {
			if (culture == null) {
				throw new ArgumentNullException(GetText(15248));
			}

			// An empty name, such as the invariant culture's, is replaced by the thread's UI
			// culture before any lookup.
			if (string.IsNullOrEmpty(culture.Name)) {
				culture = Thread.CurrentThread.CurrentUICulture;
			}

			lock (syncRoot) {
				// A set is created only for five-character names such as "de-DE". A shorter name
				// such as "de" gets whichever cached set the hashtable enumerates first.
				if (culture.Name.Length == 5 && !resourceSets.Contains(culture.Name) && createIfNotExists) {
					resourceSets.Add(culture.Name, new ResXResourceSet(culture));
				} else if (culture.Name.Length < 5 && resourceSets.Count > 0) {
					IEnumerator values = resourceSets.Values.GetEnumerator();
					values.MoveNext();
					return values.Current as ResourceSet;
				}

				return resourceSets[culture.Name] as ResourceSet;
			}
		}
		public override string GetString(string name) {
			return base.GetString(name);
		}
		public override string GetString(string name, CultureInfo culture) {
			if (name == null) {
				throw new ArgumentNullException(GetText(10728));
			}

			if (culture == null) {
				culture = CultureInfo.CurrentUICulture;
			}

			ResourceSet c = InternalGetResourceSet(culture, true, true);
			if (c != null) {
				string k = c.GetString(name);
				if (k != null) {
					return k;
				}
			}

			ResourceSet e = null;
			CultureInfo h = new CultureInfo(1033);
			// Walks parents, e.g. "de-AT", then "de", then invariant. The neutral "de" returns the
			// first cached set.
			while (!culture.Equals(CultureInfo.InvariantCulture) && !culture.Equals(h)) {
				culture = culture.Parent;
				c = InternalGetResourceSet(culture, true, true);
				// A culture with no set ends the search with null.
				if (c == null) {
					return null;
				}

				// Skips a parent that resolved to the set already searched.
				if (c != e) {
					string o = c.GetString(name, false);
					if (o != null) {
						return o;
					}

					e = c;
				}
			}

			return null;
		}
		static ResXResourceManager() {
			global::GIKFNJHBAJEAMHFHOLFIENCBONEGMKKDOHGO.DCJGEECJNPHHHAMBFLFCJNJPDHPNEJNNKOCA.PFEEADDKKPIECKHDMNFADEAKIKNDOABBKFAL();
			syncRoot = new object();
		}
		public void Dispose() {
			ReleaseAllResources();
			GC.SuppressFinalize(this);
		}
		private static string GetText(int id) {
			return global::Photomizer3.Resources.StringTable.Get(id);
		}
	}
}
