using System;

namespace Dodge2
{
#if WINDOWS || XBOX
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			try
			{
				using (Game1 game = new Game1())
				{
					game.Run();
				}
			}
			catch (Exception e)
			{
				using (ExceptionGame game = new ExceptionGame(e))
				{
					game.Run();
				}
			}
		}
	}
#endif
}
