using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Ice.Common.Extensions
{
    public static class Enumerable
    {
        /// <summary>Create a flat set of T from a T starting point and a function to resolve child T elements</summary>
        /// <param name="root">The root starting item</param>
        /// <param name="getChildItems">The mechanism to resolve child T  elements</param>
        /// <returns>a flat enumerable of T.</returns>
        public static IEnumerable<T> Flatten<T>(this T root,
            Func<T, IEnumerable<T>> getChildItems)
        {
            var stack = new Stack<T>();
            stack.Push(root);

            while (stack.Count > 0)
            {
                T current = stack.Pop();
                yield return current;

                foreach (var child in getChildItems(current))
                {
                    stack.Push(child);
                }
            }
        }

        /// <summary>
        /// Returns a set of values that represent each node from the passed in root element to each leaf node.
        /// A leaf node is one in which the getChildren function returns no values for that item.
        /// </summary>
        /// <typeparam name="T">Type of enumeration</typeparam>
        /// <param name="root">The root of the tree.</param>
        /// <param name="getChildren">The function to resolve children elements</param>
        /// <returns>a set of values that represent each node from the passed in root element to each leaf node.</returns>
        /// <remarks>
        /// This method differs from the Flatten methods in that this one traverses the tree via Depth First traversing
        /// and yields a grouping for each node crossing the tree, as opposed to yielding a single enumeration of value.
        /// </remarks>
        public static IEnumerable<IEnumerable<T>> Paths<T>(this T root,
            Func<T, IEnumerable<T>> getChildren)
        {
            IEnumerable<T> children = getChildren(root);
            IEnumerable<IEnumerable<T>> toReturn = new[] {new[] {root}};
            if (children != null && children.Any())
            {
                IEnumerable<T>[] kids = children.Select(t => t.Paths(getChildren)).SelectMany(t => t).ToArray();
                toReturn = toReturn.Concat(kids.Select(t => new[] { root }.Concat(t)));
            }

            return toReturn;
        }

        /// <summary>Retrieve all the T starting at the T element and working recursively through its children.</summary>
        /// <param name="source">this</param>
        /// <param name="getChildItems">Map each child items to a set of T</param>
        /// <returns>A flat set of T</returns>
        public static IEnumerable<T> Flatten<T>(this IEnumerable<T> source,
            Func<T, IEnumerable<T>> getChildItems)
        {
            return source.SelectMany(t => t.Flatten(getChildItems));
        }

        /// <summary>
        /// Split a sequence into a series of lists. A new list is started at every element (after the first)
        /// for which the predicate is true, so that element becomes the first entry of its list.
        /// </summary>
        /// <param name="source">this IEnumerable</param>
        /// <param name="predicate">the function to call per element of the enumerable to check if it is the trigger point.</param>
        /// <returns>enumeration of enumeration of the original sequence until the trigger item.</returns>
        public static IEnumerable<IEnumerable<T>> SplitWhen<T>(this IEnumerable<T> source,
            Func<T,bool> predicate)
        {
            using (var enumerator = new EndFlaggingEnumerator<T>(source.GetEnumerator()))
            {
                if (!enumerator.MoveNext()) yield break;

                do
                    yield return EnumerateUntil(enumerator, predicate).ToList();
                while (!enumerator.IsAtEnd);
            }
        } // SplitWhen<T>

        /// <summary>
        /// Enumerate the enumerator until the predicate is true.
        /// </summary>
        /// <param name="enumerator">the enumerator to read from</param>
        /// <param name="predicate">the function to test if the end point has been reached.</param>
        private static IEnumerable<T> EnumerateUntil<T>(IEnumerator<T> enumerator,
            Func<T, bool> predicate)
        {
            do
                yield return enumerator.Current;
            while (enumerator.MoveNext() && !predicate(enumerator.Current));
        } // EnumerateUntil<T>

        private class EndFlaggingEnumerator<T>: IEnumerator<T>
        {
            private readonly IEnumerator<T> _baseEnumerator;

            public EndFlaggingEnumerator(IEnumerator<T> baseEnumerator)
            {
                _baseEnumerator = baseEnumerator;
            }

            #region Implementation of IDisposable

            /// <summary>Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.</summary>
            /// <filterpriority>2</filterpriority>
            public void Dispose()
            {
                _baseEnumerator.Dispose();
            }

            #endregion
        
            #region Implementation of IEnumerator

            /// <summary>Gets the element in the collection at the current position of the enumerator.</summary>
            /// <returns>The element in the collection at the current position of the enumerator.</returns>
            public T Current => _baseEnumerator.Current;

            /// <summary>resets the end cap to default setting and the original enumerator</summary>
            public void Reset()
            {
                _baseEnumerator.Reset();
                IsAtEnd = false;
            }

            /// <summary>Gets the element in the collection at the current position of the enumerator.</summary>
            /// <returns>The element in the collection at the current position of the enumerator.</returns>
            object IEnumerator.Current => _baseEnumerator.Current;

            /// <summary>Determines if this enumeration is at the end of the source IEnumerable.</summary>
            public bool IsAtEnd { get; private set; }

            /// <summary>Advances the enumerator to the next element of the collection.</summary>
            /// <returns>
            /// <c>true</c> if the enumerator was successfully advanced to the next element; <c>false</c> if the enumerator has passed the end of the collection.</returns>
            /// <exception cref="T:System.InvalidOperationException">The collection was modified after the enumerator was created. </exception>
            public bool MoveNext()
            {
                IsAtEnd = !_baseEnumerator.MoveNext();
                return !IsAtEnd;
            }
        }
        #endregion
    } // class Enumerable
}
