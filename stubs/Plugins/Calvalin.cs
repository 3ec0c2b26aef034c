// Stands in for the maker's IAP plugin (Calvalin): files import these namespaces and take nothing
// from them.
namespace Calvalin { }
namespace Calvalin.IAP.Android { }
namespace Calvalin.IAP.iOS { }
