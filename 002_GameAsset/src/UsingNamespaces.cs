// Namespaces the files import (using) and take nothing from.
namespace EvvafenUIUtil { }
namespace GameObjectExtensions { }
namespace CatsuPackage { }
namespace GameEvent { }
