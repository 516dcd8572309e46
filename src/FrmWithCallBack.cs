/*
 * A Form subclass that adds no members of its own.
 */
using System.Windows.Forms;

namespace Obsalin
{
	public class FrmWithCallBack : Form
	{
	}
}
