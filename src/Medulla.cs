using System;
using System.Collections.Generic;
using melveLia.Medulla;

namespace melveLia.MedullaClr {
public class Medulla {
	/// <summary>
	/// Frees the engine object's resources now, before its COM release.
	/// </summary>
	public static void DisposeObject (object obj) {
		// Objects that do not implement IDisposableObject, null included, are ignored.
		IDisposableObject disposable = obj as IDisposableObject;
		if (disposable != null)
			disposable.DisposeObject ();
	}

	public static string GetString (IValueSet valueSet, Guid paramKey) {
		// Yields null when the stored value is missing or is not a string.
		string value = valueSet.GetValue (paramKey) as string;
		return value;
	}

	private Medulla () {
	}
} // public class Medulla


public interface IModifiedServiceClr {
	uint ModifiedCounter {
		get;
	}

	void TouchModified ();
} // public interface IModifiedServiceClr


public class ModifiedService: IModifiedServiceClr {
	private uint mModifiedCounter;

	public static IModifiedServiceClr Create () {
		return new ModifiedService ();
	}

	public uint ModifiedCounter {
		get {
			return mModifiedCounter;
		}
	}

	public void TouchModified () {
		// Wraps from uint.MaxValue to 0 instead of throwing, even in a checked build.
		unchecked {
			mModifiedCounter++;
		}
	}
} // public class ModifiedService


public class ValueSetObject: IDisposable {
	private Dictionary<Guid, bool> mBools = new Dictionary<Guid, bool> ();
	private IModifiedServiceClr mModifiedService;

	public void Create () {
		Create (null);
	}

	/// <summary>
	/// Changes are counted by the given service, or by a service of its own where it is null.
	/// </summary>
	public void Create (IModifiedServiceClr modifiedService) {
		mModifiedService = modifiedService != null ? modifiedService : ModifiedService.Create ();
	}

	public bool GetBool (Guid key) {
		bool value;
		// An absent key reads as false.
		return mBools.TryGetValue (key, out value) && value;
	}

	public void SetBool (Guid key, bool value) {
		bool old;
		// Setting an unchanged value does not count as a change; a first set does, even to false.
		if (mBools.TryGetValue (key, out old) && old == value)
			return;
		mBools[key] = value;
		TouchModified ();
	}

	public void SetBool_Overwrite (Guid key, bool value, bool overwrite) {
		if (overwrite || !mBools.ContainsKey (key))
			SetBool (key, value);
	}

	public void TouchModified () {
		mModifiedService.TouchModified ();
	}

	public void Dispose () {
		// Afterwards every flag reads false, and setting one needs Create to be called again.
		mBools.Clear ();
		mModifiedService = null;
	}
} // public class ValueSetObject

} // namespace melveLia.MedullaClr
