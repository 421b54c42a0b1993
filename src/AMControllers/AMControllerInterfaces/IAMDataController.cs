/*
 * Declares lock management for ILockable objects and the edit and delete operations for layers,
 * collections and packages. Edits take the object, deletes take its Guid id, and each returns a
 * bool.
 */
using System;
using BraviDor.Data;
using BraviDor.Data.FileLocking;

namespace BraviDor.UI.Controls.AMControllers.AMControllerInterfaces
{
    public interface IAMDataController
    {
        void RemoveAllLocks();
        void RemoveMyLocks();
        void RequestLock(ILockable lockableObject);
        bool TryLockConditions(ILockable lockableObject);
        void RemoveLock(ILockable lockableObject);
        bool EditLayer(Layer layer);
        bool EditCollection(Collection collection);
        bool EditPackage(Package package);
        bool DeletePackage(Guid packageId);
        bool DeleteCollection(Guid collectionId);
        bool DeleteLayer(Guid layerId);
    }
}
