/*
 * Keeps a rolling run of randomly chosen block prefabs laid end to end. Each new block is
 * instantiated and snapped to the end point of the last queued block, or to this object when the
 * queue is empty. Each forward step adds one block ahead and retires the oldest. Retired blocks
 * stay alive in a second queue, and a block is destroyed only once more than three are waiting
 * there.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Runner.InGame.BlockedStages
{
	public class BlockDebugger : SingletonBehaviour<BlockDebugger>
	{
		[SerializeField] Runner.Models.RefBase m_stage;
		[SerializeField] List<Block> m_blockPrefabs = new List<Block>();

		Queue<Block> m_blocks = new Queue<Block>();
		Queue<Block> m_unusedBlocks = new Queue<Block>();

		void Awake()
		{
			Init(3);
		}

		void Init(int buffer)
		{
			for (int i = 0; i < buffer; i++) {
				PrepareNext();
			}
		}

		void PrepareNext()
		{
			var c = Random.Range(0, m_blockPrefabs.Count);
			var block = Instantiate(m_blockPrefabs[c]) as Block;
			if (m_blocks.Count > 0) {
				// Matching both position and rotation to the previous block's endPoint lets a
				// chain of blocks follow turns.
				Relocate(block, m_blocks.Last().endPoint.transform);
			} else {
				Relocate(block, transform);
			}
			m_blocks.Enqueue(block);
		}

		void DiscardPrevious()
		{
			var discardBlock = m_blocks.Dequeue();
			m_unusedBlocks.Enqueue(discardBlock);

			// Init(3) plus one add and one retire per step keeps three active blocks and at most
			// three retired ones alive.
			if (m_unusedBlocks.Count > 3) {
				var dequeueBlock = m_unusedBlocks.Dequeue();
				Destroy(dequeueBlock.gameObject);
			}

		}

		public void ForwardOnce()
		{
			PrepareNext();
			DiscardPrevious();
		}

		public void Relocate(Block block, Transform previous)
		{
			block.transform.position = previous.transform.position;
			block.transform.rotation = previous.transform.rotation;
		}
	}

}
