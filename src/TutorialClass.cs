/*
 * Holds a fixed table of tutorial messages, each a heading followed by text lines, built in the
 * constructor with NewTutorial and AddLine. NewTutorial moves to the next row on every call except
 * the first, writes the upper-cased heading at column 0, and resets the column. AddLine then
 * writes each line at the next column. Each message therefore has room for 10 lines including its
 * heading, and the table holds at most 10 messages.
 */
using System;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public class TutorialClass
    {
        const int MaxTutorials = 10;
        /// <summary>
        /// Rows are messages and columns are lines; entries that are never written stay null.
        /// </summary>
        public string[,] Text= new string[MaxTutorials,10];
        byte LineNumber=0;
        /// <summary>
        /// The row being filled during construction; after the constructor it is 6, the last of the
        /// seven rows written.
        /// </summary>
        public byte TutorialNumber=0;
        


        public TutorialClass()
        {
            NewTutorial("");
            AddLine("Hint");
            AddLine("Try changing gravity around the soldiers");
            AddLine("to stun them!");

            NewTutorial("");
            AddLine("[Dr Rove] Ahead of you is a Gravity Field. ");
            AddLine("[Dr Rove] That is why there is a box on the ceiling.");
            AddLine("[Dr Rove] You have the abilty to see the Gravitron particles.");
            AddLine("[Dr Rove] Just Press the B button and the direction the particles.");
            AddLine("flow in is the direction of the gravity field.");
            NewTutorial("");
            AddLine("[Dr Rove] Do you see that glowing token? ");
            AddLine("[Dr Rove] Collect enough of these to upgrade your abiltiys.");
            NewTutorial("");
            AddLine("[Dr Rove] Can't get past? ");
            AddLine("[Dr Rove] Try using your gravity bending to lift");
            AddLine("it up out of the way.");

            NewTutorial("");
            AddLine("Due to quarantine protocols, Teleporters");
            AddLine("with bio filters will be used throughout");
            AddLine("this facility.");
            NewTutorial("");
            AddLine("[Dr Rove] If you get stuck try using your");
            AddLine("abilities to pull the box down.");
            AddLine("You will then be able to get to the next ledge");
            NewTutorial("");
            AddLine("Get as high as you can in 20 seconds");


        }

        private void NewTutorial(string heading)
        {
            // The first call finds both counters at zero and stays on row 0; every later call
            // advances one row.
            if (TutorialNumber != 0 || LineNumber != 0)
            {
                TutorialNumber ++;
            }
            LineNumber = 0;
            Text[TutorialNumber,LineNumber] = heading.ToUpper();
            LineNumber += 1;
        }

        /// <summary>
        /// The line goes at the next free column of the current row, and the column then advances.
        /// </summary>
        private void AddLine(string line)
        {
            Text[TutorialNumber, LineNumber] = line;
            LineNumber += 1;
        }


    }
}
