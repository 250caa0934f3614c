// Stand-in for the Pixelplacement.XefEditor namespace: named by a using, nothing of it is called.
namespace Pixelplacement.XefEditor
{
}
