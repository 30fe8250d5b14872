// Stand-in for namespaces that the game imports but takes nothing from (outside libraries that
// are not here, and one of the game's own): they only need to exist.
namespace JALTETODevTools { }
namespace JALTETOEngine { }
namespace Meryl { }
namespace LientUtilities { }
namespace UniRx { }
namespace USNAP { }
namespace DevelopPrefs { }
namespace NeAnimationUtility { }
namespace PRIVEREL.ShopVillage { }
