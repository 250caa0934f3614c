// Namespaces that scripts name in a using directive and of which they use nothing (left over
// from shared code of other lessons): one empty namespace each, so that the directives resolve.

namespace BreakingRule.Instantiate { }
namespace BreakingRule.Manager { }
namespace BreakingRule.Modeller { }
namespace BRILARIA.Utility { }
namespace Common.Base { }
namespace Common.Data { }
namespace Common.Fsm { }
namespace Common.Pattern { }
namespace Common.Utils { }
namespace Common.Vector { }
namespace Condition.Manager { }
namespace DataSystem.Data { }
namespace EnumOT { }
namespace EnumTypes { }
namespace GameLogic { }
namespace GameUtils { }
namespace ObjectHierarchyData { }
namespace PlayerData { }
namespace Prot2.Utils.Dialog_Experiment { }
namespace StoryMaker.Data { }
