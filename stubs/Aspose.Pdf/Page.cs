// Stand-in for Aspose.Pdf's Page and PageCollection, which no registry here serves: a page holds its lines of words.
using System.Collections;
using System.Collections.Generic;

namespace Aspose.Pdf
{
    public class Page
    {
        internal List<string[]> Lines { get; }

        internal Page(List<string[]> lines)
        {
            Lines = lines;
        }
    }

    public class PageCollection : IEnumerable<Page>
    {
        private readonly List<Page> pages = new List<Page>();

        //页码从 1 开始
        public Page this[int number] => pages[number - 1];

        public void Add(Page page)
        {
            pages.Add(page);
        }

        public IEnumerator<Page> GetEnumerator()
        {
            return pages.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
