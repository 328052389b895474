/*
 * Runs queued actions on Unity's main thread: any thread can add an action with
 * executeOnMainThread, and each Update call on any instance runs the shared static queue until it
 * is empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AudienceNetwork {
	public class AdHandler : MonoBehaviour {
		private static readonly Queue<Action> executeOnMainThreadQueue = new Queue<Action>();

		public void executeOnMainThread(Action action) {
			lock (executeOnMainThreadQueue) {
				executeOnMainThreadQueue.Enqueue(action);
			}
		}

		void Update() {
			while (true) {
				Action action;
				lock (executeOnMainThreadQueue) {
					if (executeOnMainThreadQueue.Count == 0) {
						break;
					}
					action = executeOnMainThreadQueue.Dequeue();
				}
				// The action runs outside the lock, so it can queue more actions without blocking,
				// and this same loop then runs those too.
				action.Invoke();
			}
		}

		public void removeFromParent() {
			Destroy(this);
		}
	}
}
