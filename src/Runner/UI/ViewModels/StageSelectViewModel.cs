namespace Runner.UI.ViewModels
{
	using System;
	using System.Linq;
	using Runner.Models;

	/// <summary>
	/// ステージ選択のモデル. Stages 2 and 3 open with the save's unlock index.
	/// </summary>
	public class StageSelectViewModel : ViewModel
	{
		public event Action OnComplete = () => {};
		public event Action OnBack = () => {};

		public bool canPlayStage2
		{
			get { return CustomSaveData.save_field.unlockIndex >= 1; }
		}

		public bool canPlayStage3
		{
			get { return CustomSaveData.save_field.unlockIndex >= 2; }
		}

		public MasterBase<StageMaster>.Ref selectedStage { get; private set; }

		/// <summary>
		/// Chooses the stage with this ranking id; a locked stage is ignored.
		/// </summary>
		public void Select(int rankingId)
		{
			if ((rankingId == 1 && !canPlayStage2) || (rankingId == 2 && !canPlayStage3)) return;

			var stage = StageMaster.Where(x => x.rankingId == rankingId).First();
			selectedStage = new MasterBase<StageMaster>.Ref(stage.id);
			OnComplete();
		}

		public void Back()
		{
			OnBack();
		}
	}
}
