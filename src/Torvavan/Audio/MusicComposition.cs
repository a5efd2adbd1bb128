/*
 * Holds a composition's clips (Parts) and its playback order (SequenceList), both filled by Load
 * from JSON assets. Init prepares every part and sequence entry and sets the starting index.
 * StepSequence and FindNextSequence then walk the list: an entry's Next of -1 means the following
 * entry with wrap-around, and any other value jumps to that index.
 */
using Torvavan.Seldelio;
using SimpleJSON;
using UnityEngine;
namespace Torvavan.Audio
{	
	[System.Serializable]
	public class MusicComposition
	{
		public Mp3MusicClip[] Parts;
		public SequencePlayClip[] SequenceList;
		
		public int SequenceIndex;
		public int SequenceNext = 1;
		
		public void Init(MusicManager manager, int startIndex = 0)
		{
			// Parts are initialised first, so each SequencePlayClip.Init copies its lengths from
			// parts that have already run Init.
			for (var i = 0; i < Parts.Length; ++i)
			{
				Parts[i].Init();
			}
			for (var i = 0; i < SequenceList.Length; ++i)
			{
				SequenceList[i].Init(manager);
			}
			
			SequenceIndex = startIndex;
			FindNextSequence();
		}
		
		public void StepSequence()
		{
			SequenceIndex = SequenceNext;
			FindNextSequence();
		}
		
		public void FindNextSequence()
		{
			// For example, with three entries, index 2 with Next -1 gives SequenceNext 0, while an
			// entry with Next 1 gives 1.
			if (SequenceList[SequenceIndex].Next == -1)
			{
				SequenceNext = SequenceIndex + 1;
				if (SequenceNext >= SequenceList.Length)
				{
					SequenceNext = 0;
				}
			}
			else
			{
				SequenceNext = SequenceList[SequenceIndex].Next;
			}
		}
		
		
		public SequencePlayClip GetCurrent()
		{
			return SequenceList[SequenceIndex];
		}
		
		public SequencePlayClip GetNext()
		{
			if (SequenceNext > -1)
			{
				return SequenceList[SequenceNext];
			}
			return null;
		}
		
		public void Load(string compositionName)
		{
			var text = ResourceManager.ReadFromAsset(string.Format("Audio/Music/Compositions/{0}.json", compositionName));
			var data = JSON.Parse((string)text);
			// The composition's Clips value is passed on as the asset path of a separate clips
			// file.
			LoadClips(data["Clips"]);
			
			
			var count = data["SequenceList"].Count;
			this.SequenceList = new SequencePlayClip[count];
			var i = 0;
			foreach(JSONNode childData in data["SequenceList"].Childs) {
				this.SequenceList[i] = new SequencePlayClip();
				// Clip names are resolved to part indices here; an unknown name throws and aborts
				// the load.
				this.SequenceList[i].ClipIndex = GetClipIndexByName(childData["Name"]);
				this.SequenceList[i].Next = childData["Next"].AsInt;
				i += 1;
			}
		}
		
		
		public int GetClipIndexByName(string clipName)
		{
			for (var i = 0; i < Parts.Length; ++i)
			{
				// The first matching name wins, so duplicate names resolve to the earliest part.
				if (Parts[i].Name.Equals(clipName))
				{
					return i;
				}
			}
			throw new System.IndexOutOfRangeException(string.Format("Clip not found!"));
		}
		
		public void LoadClips(string clipsFile)
		{
			var text = ResourceManager.ReadFromAsset(clipsFile);
			var data = JSON.Parse((string)text);
			
			var assetRoot = data["AssetRoot"].ToString();
			// Drops the first and last characters of the serialized value, which are the quotes
			// around it; each asset name below is trimmed the same way.
			assetRoot = assetRoot.Substring(1, assetRoot.Length - 2);
			
			var count = data["ClipList"].Count;
			this.Parts = new Mp3MusicClip[count];
			var i = 0;
			foreach(JSONNode childData in data["ClipList"].Childs) {
				this.Parts[i] = new Mp3MusicClip();
				this.Parts[i].Name = childData["Name"];
				this.Parts[i].AutoDetectEndIndex = false;
				this.Parts[i].AutoDetectStartIndex = false;
				
				
				var asset = childData["Asset"].ToString();
				asset = asset.Substring(1, asset.Length - 2);
				
				var path = string.Format("{0}/{1}", assetRoot, asset);
				var assetClip = Resources.Load(path);
				this.Parts[i].Clip = (AudioClip)assetClip;
				i += 1;
			}
		}
	}
}
