/*
 * Holds a FormStack and an ErrHnd together in public fields, both of which start as null.
 */
using System.Windows.Forms;

namespace Telvinia.Component
{
public class grp
{
	public FormStack fs;
	public ErrHnd eh;
}
}
