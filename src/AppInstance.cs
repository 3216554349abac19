/*
 * Lazily creates one AppInstance and returns that same object afterwards.
 */
using UnityEngine;


public class AppInstance  {

	private static AppInstance instance_;

	public static AppInstance sharedInstance () {
		if(instance_ == null) {
			instance_ = new AppInstance();
		}
		return instance_;
	}
}
