// Stand-in for the Unity engine's Addressables (UnityEngine.AddressableAssets and
// UnityEngine.ResourceManagement.AsyncOperations). The host makes a reference from an asset in memory, so a
// load is done at once: a Completed handler runs as it is added, with Result = the referenced asset.
using System;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.AddressableAssets
{
    public class AssetReference
    {
        private readonly Object asset;

        public AssetReference(Object asset)
        {
            this.asset = asset;
        }

        public AsyncOperationHandle<TObject> LoadAssetAsync<TObject>()
        {
            return new AsyncOperationHandle<TObject>((TObject)(object)asset);
        }
    }

    public class AssetReferenceGameObject : AssetReference
    {
        public AssetReferenceGameObject(GameObject asset) : base(asset)
        {
        }

        public AsyncOperationHandle<GameObject> LoadAssetAsync()
        {
            return LoadAssetAsync<GameObject>();
        }
    }

    public class AssetReferenceSprite : AssetReference
    {
        public AssetReferenceSprite(Sprite asset) : base(asset)
        {
        }
    }
}

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public struct AsyncOperationHandle<TObject>
    {
        public AsyncOperationHandle(TObject result)
        {
            Result = result;
        }

        public TObject Result { get; }

        public event Action<AsyncOperationHandle<TObject>> Completed
        {
            add
            {
                value(this);
            }
            remove
            {
            }
        }
    }
}
