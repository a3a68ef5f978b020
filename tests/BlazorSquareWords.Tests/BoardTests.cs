/*
 * Tests the Board component with bUnit by reading tiles as span.html5 elements, indexed 0 to 24
 * row by row. Helpers compare those tiles with the board's AnswerArray and fire drag events on
 * them. The tests cover the starting layout, a correct drop, drops that must be ignored, colour
 * changes after swaps, and the static ScrambleWord method. Colour is read from Bootstrap classes:
 * btn-success for green, btn-warning for yellow and btn-secondary for grey.
 */
using AngleSharp.Dom;
using BlazorSquareWords.Shared;
using Bunit;
using Xunit;

namespace BlazorSquareWords.Tests
{
    public class BoardTests : BunitContext
    {
        /// <summary>
        /// The four corners and the centre of the 5x5 grid, whose letters are expected to start in
        /// their answer positions.
        /// </summary>
        private static readonly int[] FixedTiles = { 0, 4, 12, 20, 24 };
        private readonly IRenderedComponent<Board> board;

        public BoardTests()
        {
            // xUnit builds a new instance for each test, so every test starts from a freshly
            // rendered board.
            board = Render<Board>();
        }

        private IElement Tile(int index) => board.FindAll("span.html5")[index];
        private char Letter(int index) => Tile(index).TextContent[0];
        /// <summary>
        /// Splits a flat index into a row and a column; for example, 13 gives row 2, column 3.
        /// </summary>
        private char AnswerLetter(int index) => board.Instance.AnswerArray[index / 5][index % 5];
        /// <summary>
        /// Joins the tile's row word and column word, the letters a yellow tile's letter is checked
        /// against.
        /// </summary>
        private string RowAndColumnWords(int index) => board.Instance.AnswerArray[index / 5] + board.Instance.AnswerArrayColumns[index % 5];
        private bool IsGreen(int index) => Tile(index).ClassList.Contains("btn-success");
        private string Message() => board.Find("h3").TextContent;
        /// <summary>
        /// Captures the message, text, classes and draggable flag of every tile, so a drop that
        /// does nothing leaves an identical string.
        /// </summary>
        private string State() => Message() + string.Join(" ", board.FindAll("span.html5").Select(t => t.TextContent + t.ClassName + t.GetAttribute("draggable")));

        private IEnumerable<(int From, int To)> MovablePairs()
        {
            // Green tiles are excluded, and every ordered pair of two different movable indices is
            // produced.
            var movable = Enumerable.Range(0, 25).Where(index => !IsGreen(index)).ToList();
            return movable.SelectMany(from => movable.Where(to => to != from).Select(to => (from, to)));
        }

        private void Swap(int from, int to)
        {
            // Uses the same event order as the drop test: start on the source, then enter and drop
            // on the target.
            Tile(from).DragStart();
            Tile(to).DragEnter();
            Tile(to).Drop();
        }

        [Fact]
        public void StartShowsTheAnswerLettersScrambledWithFixedTilesGreen()
        {
            var letters = Enumerable.Range(0, 25).Select(Letter).OrderBy(c => c);
            Assert.Equal(string.Concat(board.Instance.AnswerArray).OrderBy(c => c), letters);
            Assert.All(FixedTiles, index => Assert.Equal(AnswerLetter(index), Letter(index)));
            for (int index = 0; index < 25; index++)
            {
                // A tile is green exactly when it holds its answer letter, and only tiles that are
                // not green are draggable.
                Assert.Equal(Letter(index) == AnswerLetter(index), IsGreen(index));
                Assert.Equal(!IsGreen(index), Tile(index).GetAttribute("draggable") == "true");
                if (Tile(index).ClassList.Contains("btn-warning"))
                {
                    Assert.Contains(Letter(index), RowAndColumnWords(index));
                }
            }
        }

        [Fact]
        public void DroppingATileWhereItsLetterBelongsSwapsThemAndCountsTheGuess()
        {
            // Picks a source whose letter belongs at the target, so the drop must turn the target
            // green.
            var (from, to) = MovablePairs().First(pair => Letter(pair.From) == AnswerLetter(pair.To));
            char fromLetter = Letter(from), toLetter = Letter(to);
            Tile(from).DragStart();
            Assert.Contains("OnDragStart", Message());
            Tile(to).DragEnter();
            Assert.Contains("OnDragEnter", Message());
            Tile(to).Drop();
            Assert.Equal((toLetter, fromLetter), (Letter(from), Letter(to)));
            Assert.True(IsGreen(to));
            Assert.Equal("false", Tile(to).GetAttribute("draggable"));
            Assert.StartsWith("Message: Guesses: 1 ", Message());
        }

        [Fact]
        public void DropOnAFixedTileOrOnTheDraggedTileItselfChangesNothing()
        {
            int movable = Enumerable.Range(0, 25).First(index => !IsGreen(index));
            // Index 0 is a fixed green tile, and the second target is the dragged tile itself.
            foreach (var target in new[] { 0, movable })
            {
                Tile(movable).DragStart();
                Tile(target).DragEnter();
                string before = State();
                Tile(target).Drop();
                Assert.Equal(before, State());
            }
        }

        [Fact]
        public void SwapsTurnTilesGreenAndYellowTilesBackToGrey()
        {
            // The swap fixes the source but not the target, so only the source is expected to turn
            // green.
            var (from, to) = MovablePairs().First(pair => Letter(pair.To) == AnswerLetter(pair.From) && Letter(pair.From) != AnswerLetter(pair.To));
            Swap(from, to);
            Assert.True(IsGreen(from));
            Assert.Equal("false", Tile(from).GetAttribute("draggable"));

            // Finds a yellow tile and a source whose letter is absent from that tile's row and
            // column, so the dropped letter must show grey.
            var (source, yellow) = MovablePairs().First(pair => Tile(pair.To).ClassList.Contains("btn-warning") && !RowAndColumnWords(pair.To).Contains(Letter(pair.From)));
            Swap(source, yellow);
            Assert.Contains("btn-secondary", Tile(yellow).ClassList);
        }

        [Fact]
        public void ScrambleWordKeepsShortWordsAndTheFixedPositions()
        {
            Assert.Equal("SHORT", Board.ScrambleWord("SHORT"));
            // Twenty-five distinct letters make any moved letter visible, and sorting them
            // confirms the result is a permutation.
            string word = "ABCDEFGHIJKLMNOPQRSTUVWXY";
            string scrambled = Board.ScrambleWord(word);
            Assert.NotEqual(word, scrambled);
            Assert.Equal(word, string.Concat(scrambled.OrderBy(c => c)));
            Assert.All(FixedTiles, index => Assert.Equal(word[index], scrambled[index]));
        }
    }
}
