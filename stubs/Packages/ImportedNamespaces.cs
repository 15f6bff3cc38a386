// Namespaces of packages the game's files import but take no type from.
namespace ProBuilder2.Common { }
namespace DarkTonic.MasterAudio { }
namespace Doozy.Engine.UI { }
namespace Doozy.Engine.Nody { }
namespace TMPro { }
namespace HeavyDutyInspector { }
namespace major.Excavator { }
