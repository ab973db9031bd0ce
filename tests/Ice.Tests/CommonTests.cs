/*
 * Tests the Ice.Common helpers on small inputs: walking a tree from its root, splitting a sequence
 * into groups at break points, a case-insensitive substring check, and comparing file paths after
 * they are resolved. The tests are independent and need no setup or cleanup.
 */
using System.IO;
using System.Linq;
using Ice.Common;
using Ice.Common.Extensions;
using Xunit;

namespace Ice.Tests
{
    public class CommonTests
    {
        private class Node
        {
            public string Name;
            public Node[] Children;
        }

        [Fact]
        public void Paths_gives_a_path_from_the_root_to_every_node()
        {
            var root = new Node
            {
                Name = "root",
                Children = new[]
                {
                    new Node { Name = "a", Children = new[] { new Node { Name = "a1" } } },
                    new Node { Name = "b", Children = new Node[0] }
                }
            };

            // Each path is joined with "/", so the expected list shows the order of the walk: a
            // parent comes before its children, and "a1" comes before its parent's sibling "b".
            var paths = root.Paths(n => n.Children).Select(p => string.Join("/", p.Select(n => n.Name))).ToList();

            Assert.Equal(new[] { "root", "root/a", "root/a/a1", "root/b" }, paths);
        }

        [Fact]
        public void SplitWhen_starts_a_group_at_each_break_after_the_first_element()
        {
            // The predicate matches both 1 and 3. A match on the first element does not open an
            // empty group, so only 3 starts a new group, giving [1,2] and [3,4,5].
            var groups = new[] { 1, 2, 3, 4, 5 }.SplitWhen(i => i == 1 || i == 3).Select(g => g.ToArray()).ToList();

            Assert.Equal(new[] { new[] { 1, 2 }, new[] { 3, 4, 5 } }, groups);
            // An empty sequence gives no groups, even with a predicate that is always true.
            Assert.Empty(new int[0].SplitWhen(i => true));
        }

        [Fact]
        public void StringContains_ignores_case_and_is_false_for_empty_values()
        {
            Assert.True("Accounts Payable".StringContains("PAY"));
            Assert.False("Accounts Payable".StringContains("Ledger"));
            // An empty search value counts as not found, so the result is false rather than the
            // usual true for an empty substring.
            Assert.False("Accounts Payable".StringContains(""));
            Assert.False(((string)null).StringContains("a"));
        }

        [Fact]
        public void PathsAreEqual_compares_full_paths_ignoring_case()
        {
            var dir = Path.GetTempPath();
            // The ".." segment is resolved before the paths are compared, so "Cfg/../CBLCONFI"
            // equals "cblconfi" although the case differs. An added extension is enough to make
            // two paths unequal.
            Assert.True(FileUtils.PathsAreEqual(Path.Combine(dir, "Cfg", "..", "CBLCONFI"), Path.Combine(dir, "cblconfi")));
            Assert.False(FileUtils.PathsAreEqual(Path.Combine(dir, "CBLCONFI"), Path.Combine(dir, "CBLCONFI.tst")));
        }
    }
}
