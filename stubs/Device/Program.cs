// Stand-in for the phone: the console program that starts the app here.
//
//   dotnet run --project stubs/Device -- <dataFolder>
//
// <dataFolder> is the phone's storage (created if missing): files/ (the app's FilesDir), sdcard/ (external
// storage) and providers.db (contacts and calendar). The program starts the app's MainLauncher activity,
// prints the screen, then reads one command a line from standard input (typed or piped) and prints the
// screen after each. Every command first waits until the UI thread is idle and the app's background tasks
// have finished (30 s at most; "(still busy ...)" is printed if they have not).
//
// Commands (ids are the layout id names shown on the screen, rows count from 0):
//   screen                          print the screen again
//   tap <id|text>                   tap a view by id name (or the view showing exactly that text)
//   type <id> <text>                replace the text of a text field (the rest of the line, may be empty)
//   row <list-id> <n> [<id>]        tap row n of a list, or the view <id> inside row n
//   menu <id|title|home>            pick an options-menu item; "home" is the action bar's home/up button
//   popup <id|title>                pick an item of the open popup menu
//   drawer <n|text>                 open the navigation drawer and tap its row n (or the row showing text)
//   button <positive|negative|neutral|text>   press a button of the open dialog
//   item <n|text>                   pick an item of the open dialog's list
//   tab <n|text>                    select an action-bar tab
//   date <yyyy-MM-dd>               set the open date picker and press OK
//   time <H:mm>                     set the open time picker (24-hour) and press OK
//   number <id> <value>             turn a number picker to a value
//   back                            press the back key
//   wait <text> [seconds]           wait until the text shows on the screen (default 10 s)
//   contact <name>|<number>|<email> add a contact to the phone's contacts
//   event <title>|<yyyy-MM-dd HH:mm>|<yyyy-MM-dd HH:mm>|<description>   add a calendar event (local time; the title may hold |)
//   quit                            stop (also at the end of the input)
// Lines that are empty or start with # are skipped.
//
// The screen lists: the top activity and its title; the action bar (its title, or its custom view's
// views) and tabs (* marks the selected one); each shown view as "<id> <Type> "text"" with [x]/[ ] for
// check boxes and radio buttons, hint="..." for empty fields and (disabled); each list with its rows as
// the adapter renders them ("[n] <id> <Type> "text" | ...", then "(images: <id> @<drawable>, ...)" for
// the images shown); the options menu; open dialogs (title,
// message, items, buttons button1=positive, button2=negative, button3=neutral); an open popup menu; and the
// toasts ("toast:"), intents sent to other apps ("intent:") and app crashes ("crash:") of the last command.
using System;
using System.IO;

namespace Fenvetor.Device
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: Device <dataFolder>   (then commands on standard input; see Program.cs)");
                return 2;
            }
            using (var phone = Phone.Start(args[0]))
            {
                Console.WriteLine(phone.Screen());
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    line = line.Trim();
                    if (line.Length == 0 || line.StartsWith("#")) continue;
                    if (line == "quit" || line == "exit") break;
                    Console.WriteLine("> " + line);
                    Console.WriteLine(phone.Execute(line));
                }
            }
            return 0;
        }
    }
}
