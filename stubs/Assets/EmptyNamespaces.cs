// Stand-in for asset packages and engine namespaces that scripts name in a using directive but of
// which they call nothing: one empty namespace each, so that the using directives resolve. (A
// namespace GC at the top level hides System.GC in this assembly: write System.GC there.)

namespace cakeslice { }
namespace DarkTonic.MasterAudio { }
namespace DG.Tweening { }
namespace Doozy.Engine.UI { }
namespace EPOOutline { }
namespace ezy.slip { }
namespace FSG.MeshAnimator { }
namespace GC.Auth { }
namespace GC.Define { }
namespace GC.Event { }
namespace GC.UI { }
namespace HedgehogTeam.EasyTouch { }
namespace I2.Loc { }
namespace Language.Lua { }
namespace LiquidVolumeFX.Demo { }
namespace Markup { }
namespace M4NetworkLogin { }
namespace MovementEffects { }
namespace MyBox { }
namespace RenderHeads.Media.AVProVideo { }
namespace RootMotion.FinalIK { }
namespace SmartLocalization { }
namespace SuperScrollView { }
namespace SWS { }
namespace TMPro { }
namespace UEPhysics { }
namespace UniRx { }
namespace UnityChan { }
namespace UnityEngine.AI { }
namespace UnityEngine.Networking { }
namespace UnityEngine.PostProcessing { }
namespace UnityStandardAssets.ImageEffects { }
namespace Useful { }
namespace Vectrosity { }
