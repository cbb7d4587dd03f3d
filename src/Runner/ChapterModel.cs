using UniRx;
using BattleFramework;
using UI.MVCFramework;
using UnityEngine.UI;
using BattleFramework.Model;
using Runner;

namespace Runner{
	public class ChapterModel : ModelBase
    {
        public ReactiveProperty<int> Chapter;
		public int pageNum = 1;
        int totalCount;
        public int TotalCount
        {
            get { return totalCount; }
            set
            {
                totalCount = value;
                // pageCount is the ceiling of TotalCount / pageNum. For example, 7 with pageNum 3
                // gives 3. A pageNum of 0 throws DivideByZeroException.
                pageCount = totalCount / pageNum;
                // pageCount is computed only in this setter, so set pageNum before TotalCount.
                pageCount += totalCount % pageNum == 0 ? 0 : 1;
            }
        }

        public int pageCount { private set; get; }

		public override void Setup()
		{
            Chapter = new ReactiveProperty<int>().AddTo(Disposer);
        }
	}
}
