/*
 * A command that runs through Do and signals completion through Done.
 */
using System;

namespace Common {
	public interface ICommand {
		event EventHandler Done;

		void Do();
	}
}
