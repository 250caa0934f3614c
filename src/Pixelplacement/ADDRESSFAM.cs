/*
 * Address families, IPv4 or IPv6, in the Pixelplacement namespace.
 */
namespace Pixelplacement{
	public enum ADDRESSFAM {IPv4, IPv6 };
}
