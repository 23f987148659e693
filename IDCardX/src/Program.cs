using System;
using System.Windows.Forms;

namespace IDCardX
{
	////////////////////////////////////////////////
	// Starts the program with its main dialog
	public class CProgram
	{
		[STAThread]
		static void Main() 
		{
			Application.Run(new CIDCardXForm());
		}
	}
}
