/*
 * Runs a 5×5 word-square puzzle. On initialization it builds five row answers and their column
 * readings, shuffles every letter except the four corners and the centre, and colours each cell.
 * Drag handlers record the source cell (OnDragStart) and the hovered cell (OnDragEnter). A drop
 * then swaps letters, locks cells whose letter now matches the answer, and counts the guess. After
 * setup and after each drop, SearchForRowColHits recolours unlocked cells to hint at letters that
 * belong in the same row or column. Letters, ButtonClass and Draggable are parallel grids indexed
 * [row, col], shared by all these steps.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace BlazorSquareWords.Shared
{
    public partial class Board : ComponentBase
    {
        [Parameter]
        public RenderFragment ChildContent { get; set; } = default!;
        public string[] Answer = new string[5];
        /// <summary>
        /// Current letter in each cell; OnInitialized overwrites this A–Y placeholder with the
        /// scrambled answer letters.
        /// </summary>
        public char[,] Letters = new char[5, 5] { { 'A', 'B', 'C', 'D', 'E' }, { 'F', 'G', 'H', 'I', 'J' }, { 'K', 'L', 'M', 'N', 'O' }, { 'P', 'Q', 'R', 'S', 'T' }, { 'U', 'V', 'W', 'X', 'Y' } };
        /// <summary>
        /// CSS class per cell: success marks a correct, locked cell, warning a hinted one, and
        /// secondary any other. The initial values mark the five fixed cells.
        /// </summary>
        public string[,] ButtonClass = new string[,] { { "btn btn-success", "btn btn-secondary", "btn btn-secondary", "btn btn-secondary", "btn btn-success" }, { "btn btn-secondary", "btn btn-secondary", "btn btn-secondary", "btn btn-secondary", "btn btn-secondary" }, { "btn btn-secondary", "btn btn-secondary", "btn btn-success", "btn btn-secondary", "btn btn-secondary" }, { "btn btn-secondary", "btn btn-secondary", "btn btn-secondary", "btn btn-secondary", "btn btn-secondary" }, { "btn btn-success", "btn btn-secondary", "btn btn-secondary", "btn btn-secondary", "btn btn-success" } };
        /// <summary>
        /// Whether a cell may still be moved, held as the text "true" or "false" and compared as
        /// text everywhere in this class.
        /// </summary>
        public string[,] Draggable = new string[,] { { "false", "true", "true", "true", "false" }, { "true", "true", "true", "true", "true" }, { "true", "true", "false", "true", "true" }, { "true", "true", "true", "true", "true" }, { "false", "true", "true", "true", "false" } };
        public string[] AnswerArray = new string[5];
        public string[] AnswerArrayColumns = new string[5];
        public string[] LettersArray = new string[5];
        /// <summary>
        /// The cell where the current drag began and the last cell it entered, set by OnDragStart
        /// and OnDragEnter and read by OnDropOnAFriend.
        /// </summary>
        private int DragEnterRow, DragEnterCol, DraggedRow, DraggedCol;
        public string message = null;
        public int? RowCol = null;
        public bool draggable;

        public class ButtonProperties
        {
            public string Color = "btn btn-secondary";
            public string Text = "Z";
        }

        private Item DraggedItem = null;
        private int DraggedItemPosition = 0;

        private Item DragEnter = null;

        public class Item
        {
            public int Id { get; set; }
            public int Row { get; set; }
            public int Col { get; set; }
            public string button { get; set; }
        }
        private int guessCount = 0;


        protected override void OnInitialized()
        {
            AnswerArray[0] = "ABACK";
            AnswerArray[1] = "BACON";
            AnswerArray[2] = "ERODE";
            AnswerArray[3] = "AGREE";
            AnswerArray[4] = "MENDS";

            AnswerArray[0] = "GAMMA";
            AnswerArray[1] = "ADIOS";
            AnswerArray[2] = "TORUS";
            AnswerArray[3] = "OBESE";
            AnswerArray[4] = "RESET";

            AnswerArray[0] = "QUART";
            AnswerArray[1] = "UNDER";
            AnswerArray[2] = "ADOBE";
            AnswerArray[3] = "CURES";
            AnswerArray[4] = "KEELS";

            AnswerArray[0] = "sassy".ToUpper();
            AnswerArray[1] = "alike".ToUpper();
            AnswerArray[2] = "locus".ToUpper();
            AnswerArray[3] = "ankle".ToUpper();
            AnswerArray[4] = "desks".ToUpper();

            AnswerArray[0] = "abate".ToUpper();

            AnswerArray[0] = "locum".ToUpper();

            AnswerArray[0] = "brine".ToUpper();

            AnswerArray[0] = "under".ToUpper();

            AnswerArray[0] = "messy".ToUpper();

            // Joins the five rows into one 25-letter row-major string, so cell (r, c) sits at
            // index r*5+c.
            string wholething = "";

            foreach (var item in AnswerArray)
            {
                wholething += $"{item.ToUpper()}";
            }

            string forColumnResult = "";

            // Reads column i by stepping through the joined string in strides of 5. With rows
            // MESSY, ALIKE, LOCUS, ANKLE, DESKS, column 0 becomes "MALAD".
            for (int i = 0; i < wholething.Length / 5; i++)
            {
                forColumnResult = wholething[i].ToString();
                forColumnResult += wholething[i + 5].ToString();
                forColumnResult += wholething[i + 10].ToString();
                forColumnResult += wholething[i + 15].ToString();
                forColumnResult += wholething[i + 20].ToString();
                AnswerArrayColumns[i] = forColumnResult;
            }

            string scrambledWord = ScrambleWord(wholething);

            int opCount = 0;

            for (int i = 0; i < 5; i++)
            {
                string letterResult = "";
                for (int j = 0; j < 5; j++)
                {
                    // Fills the grid row by row from the shuffled string. The fixed indices are
                    // never moved by ScrambleWord, so those cells always match and start green and
                    // locked.
                    Letters[i, j] = scrambledWord[opCount];
                    letterResult += $"{scrambledWord[opCount]}";
                    if (scrambledWord[opCount] == AnswerArray[i][j])
                    {
                        ButtonClass[i, j] = "btn btn-success";
                        Draggable[i, j] = "false";
                    }
                    else
                    {
                        ButtonClass[i, j] = "btn btn-secondary";
                        Draggable[i, j] = "true";
                    }

                    opCount++;
                }
                LettersArray[i] = letterResult;
            }

            // Runs after the green cells are set, because the hint pass skips locked cells.
            SearchForRowColHits();

            for (int i = 0; i < Answer.Length; i++)
            {
                // Each answer row with a trailing CRLF.
                Answer[i] = $"{AnswerArray[i]}\r\n";
            }

        }

        /// <summary>
        /// Records the source cell; message shows both drag coordinates.
        /// </summary>
        private void OnDragStart(DragEventArgs e, int row, int col)
        {
            DraggedRow = row;
            DraggedCol = col;
            message = $"OnDragStart [{DraggedRow}{DraggedCol}]   [{DragEnterRow}{DragEnterCol}]";
        }

        /// <summary>
        /// Shuffles the 25 letters by a backward swap pass, like Fisher–Yates, while indices 0, 4,
        /// 12, 20 and 24 (the corners and centre) are neither chosen as i nor picked as j, so their
        /// letters stay in place.
        /// </summary>
        public static string ScrambleWord(string word)
        {
            // Input shorter than 25 characters comes back unchanged.
            if (word.Length < 25)
            {
                return word; // Return original word if it's too short to scramble
            }

            char[] letters = word.ToCharArray();
            Random rand = new Random();

            for (int i = letters.Length - 1; i > 0; i--)
            {
                if (i !=24 && i != 20 && i != 12 && i != 4 && i != 0)
                {
                    int j = 0;

                    // Because j starts at 0, the loop draws at least once. It always ends, because
                    // i itself is a non-fixed index within rand.Next(i + 1)'s range of 0..i.
                    while (j == 24 || j == 20 || j == 12 || j == 4 || j == 0)
                    {
                        j = rand.Next(i + 1);
                    }

                    // Swap letters
                    char temp = letters[i];
                    letters[i] = letters[j];
                    letters[j] = temp;
                }
            }
            
            return new string(letters);
        }


        private void OnDragEnd()
        {


        }

        /// <summary>
        /// Called as the drag passes over cells, so the stored target is the last cell entered
        /// before the drop.
        /// </summary>
        private void OnDragEnter(int row, int col)
        {
            DragEnterRow = row; DragEnterCol = col;
            message = $"OnDragEnter [{DraggedRow}{DraggedCol}]   [{DragEnterRow}{DragEnterCol}]";
        }

        private void OnDropOnAFriend(int friendRow, int friendCol)
        {

            // A drop onto a locked cell is ignored and is not counted as a guess.
            if(IsNotDraggable(friendRow,friendCol) == true)
            {
                return;
            }
            DragEnter = null;
            // Dropping a cell on itself is ignored.
            if(DraggedRow == friendRow && DraggedCol == friendCol)
            {
                return;
            }

            // Locks the target cell if the dragged letter is that cell's answer letter.
            if (Letters[DraggedRow, DraggedCol] == AnswerArray[friendRow][friendCol])
            {
                ButtonClass[friendRow, friendCol] = "btn btn-success";
                Draggable[friendRow, friendCol] = "false";
            }

            // The source cell is locked if the target's letter belongs there; otherwise it is
            // reset to movable and grey.
            if (Letters[friendRow, friendCol] == AnswerArray[DraggedRow][DraggedCol])
            {
                ButtonClass[DraggedRow, DraggedCol] = "btn btn-success";
                Draggable[DraggedRow, DraggedCol] = "false";
            }
            else
            {
                ButtonClass[DraggedRow, DraggedCol] = "btn btn-secondary";
                Draggable[DraggedRow, DraggedCol] = "true";
            }
            // Swaps the dragged letter with the letter in the cell recorded by OnDragEnter.
            char TempA = Letters[DraggedRow, DraggedCol];
            char TempB = Letters[DragEnterRow, DragEnterCol];
            Letters[DraggedRow, DraggedCol] = TempB;
            Letters[DragEnterRow, DragEnterCol] = TempA;

            // Counts only drops that passed both early returns.
            guessCount++;
            message = $"Guesses: {guessCount}   OnDropOnAFriend {Letters[DraggedRow,DraggedCol]} [{DraggedRow},{DraggedCol}]" +
                $"   {AnswerArray[friendRow][friendCol]} [{DragEnterRow},{DragEnterCol}]    From {TempA} to {TempB}";

            // Recomputes hints after the swap so colours reflect the new letters.
            SearchForRowColHits();
        }

        /// <summary>
        /// Recolours unlocked cells in two passes. The row pass resets each to grey and marks it
        /// warning if its row's answer contains the letter. RowHit collects letters already used in
        /// the row, so a repeated letter is hinted only on its first movable occurrence left to
        /// right.
        /// </summary>
        private void SearchForRowColHits()
        {
            string RowHit = "";
            for (int i = 0; i < AnswerArray.Length; i++)
            {
                RowHit = "";
                string currentArrayRow = AnswerArray[i];
                for (int j = 0; j < AnswerArrayColumns.Length; j++)
                {
                    if (Draggable[i, j] == "true")
                    {
                        ButtonClass[i, j] = "btn btn-secondary";
                        // For example, in a row whose answer is ALIKE, two movable cells holding K
                        // give warning only to the first one.
                        if (currentArrayRow.Contains(Letters[i, j]) && !RowHit.Contains(Letters[i, j]))
                        {
                            RowHit += $"{Letters[i, j]}";
                            ButtonClass[i, j] = "btn btn-warning";
                        }
                    }
                    else
                    {
                        // A locked cell's letter counts as already used for movable cells to its
                        // right.
                        RowHit += $"{Letters[i, j]}";
                    }
                }
            }
            // The column pass adds warnings only to cells the row pass left grey, so a row hint is
            // never removed here.
            for (int j = 0; j < AnswerArrayColumns.Length; j++)
            {
                RowHit = "";
                string currentArrayColumn = AnswerArrayColumns[j];
                for (int i = 0; i < AnswerArray.Length; i++)
                {
                    if (Draggable[i, j] == "true")
                    {
                        if (currentArrayColumn.Contains(Letters[i, j]) && ( ButtonClass[i,j] == "btn btn-secondary" ))
                        {
                            RowHit += $"{Letters[i, j]}";
                            ButtonClass[i, j] = "btn btn-warning";
                        }
                    }
                    else
                    {
                        RowHit += $"{Letters[i, j]}";
                    }
                }
            }

        }

        /// <summary>
        /// True when the cell is locked (Draggable is "false").
        /// </summary>
        private bool IsNotDraggable(int row, int col)
        {
            bool result = false;

            if(Draggable[row,col] == "false")
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// True for the five cells ScrambleWord keeps fixed: (0,0), (0,4), (2,2), (4,0), (4,4). For
        /// example, (2,2) is string index 2*5+2 = 12.
        /// </summary>
        private bool FixedPiece(int row, int col)
        {
            bool result = false;

            if( row == 0 && col == 0)
            {
                result = true;
            }
            if (row == 0 && col == 4)
            {
                result = true;
            }
            if (row == 4 && col == 0)
            {
                result = true;
            }
            if (row == 4 && col == 4)
            {
                result = true;
            }
            if (row == 2 && col == 2)
            {
                result = true;
            }

            return result;
        }
    }
}
