#pragma warning disable 1591

namespace Cyronex.Volunteers.Phone {
	
	
	/// <summary>
	///  Automatisch generierte Klasse. Ändern Sie nicht.
	/// </summary>
	public class Resource : global::_Microsoft.Android.Resource.Designer.ResourceConstant {
	}
}
#pragma warning restore 1591
