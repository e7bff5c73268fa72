/*
 * Models the edit cycle of a condensed status map as a set of state objects, each handling the
 * same four events: a display refresh, a map change, an apply result and an edit-flag refresh.
 * Every handler returns the state to use next, either itself or a new instance from
 * CondensedStatusMapStateFactory, so the caller must replace its current state with the returned
 * value. Handlers work on the model CondensedStatus, with its Map, OrgMap, MapToOrgMap and
 * OrgMapToMap, and on the view model CondensedStatusComponent, with its Status, OrgStatus and
 * IsEdit. Loaded and Standby move to Editing when Import or DragDrop brings a different map;
 * Editing moves to ApplySucceeded or ApplyFailed through SetApplyState, or back to Standby on
 * Reset or ChangeSimulationMode. ApplySucceeded refreshes into Standby, and ApplyFailed returns to
 * Editing on an Apply refresh or on Import or DragDrop. The KnownType and DataContract attributes
 * let DataContractSerializer record which concrete state is held.
 */
using System.Runtime.Serialization;

namespace Welbetor.Dtm.CondensedStatus.Infrastructure
{
    /// <summary>
    /// CondensedStatusMapの状態クラスの抽象クラス
    /// </summary>
    [KnownType(typeof(LoadedState))]
    [KnownType(typeof(StandbyState))]
    [KnownType(typeof(EditingState))]
    [KnownType(typeof(ApplySucceededState))]
    [KnownType(typeof(ApplyFailedState))]
    [DataContract]
    public abstract class CondensedStatusMapState
    {
        #region プロパティ
        /// <summary>
        /// タイプ(記録用)
        /// </summary>
        [DataMember]
        protected abstract CondensedStatusMapStateType Type { get; }

        /// <summary>
        /// タイプ(IWS連携用)
        /// </summary>
        public string TypeString
        {
            // Gives the enum member name as text, for example "ApplySucceeded" for
            // ApplySucceededState.
            get { return this.Type.ToString(); }
        }
        #endregion

        #region メソッド
        /// <summary>
        /// StatusMapの表示が必要になったときの処理
        /// (オフライン状態で再接続した場合, 再接続中の通信処理でエラーが発生した場合, ロード直後, StatusMap表示への切り替え)
        /// </summary>
        /// <param name="viewModelStatus">更新対象のViewModel</param>
        /// <param name="modelStatus">参照対象のModel</param>
        /// <param name="trigger">イベントを発生させたトリガー</param>
        /// <returns>変更後の状態</returns>
        public abstract CondensedStatusMapState RefreshStatusMap(CondensedStatusComponent viewModelStatus, CondensedStatus modelStatus, CondensedStatusMapTriggerType trigger);

        /// <summary>
        /// CondensedStatusのMapを変更するときの処理
        /// (StatusMapのImport, ドラッグ&ドロップを検知したとき)
        /// </summary>
        /// <param name="modelStatus">参照対象のModel</param>
        /// <param name="newMap">新しいMap</param>
        /// <param name="trigger">イベントを発生させたトリガー</param>
        /// <returns>変更後の状態</returns>
        public abstract CondensedStatusMapState ChangeStatusMap(CondensedStatus modelStatus, StatusMap newMap, CondensedStatusMapTriggerType trigger);

        /// <summary>
        /// CondensedStatusMapを適用時の処理をする場合
        /// </summary>
        /// <param name="isSuccess">Apply処理が成功した時はtrue、失敗した時はfalse</param>
        /// <returns>変更後の状態</returns>
        public abstract CondensedStatusMapState SetApplyState(bool isSuccess);

        /// <summary>
        /// CondensedStatusの編集状態を更新する
        /// </summary>
        /// <param name="viewModelStatus">更新対象のViewModel</param>
        /// <param name="modelStatus">参照対象のModel</param>
        /// <returns>変更後の状態</returns>
        public abstract CondensedStatusMapState RefreshEditState(CondensedStatusComponent viewModelStatus, CondensedStatus modelStatus);


        /// <summary>
        /// ModelのMapをViewModelのMapに変換
        /// </summary>
        /// <param name="viewModelStatus">更新対象のViewModel</param>
        /// <param name="modelStatus">参照対象のModel</param>
        protected void ModelMapToViewModelMap(CondensedStatusComponent viewModelStatus, CondensedStatus modelStatus)
        {
            // Both view model properties receive the same model map, so the view starts with no
            // difference between its current and original status.
            viewModelStatus.Status = modelStatus.Map;
            viewModelStatus.OrgStatus = modelStatus.Map;
        }
        #endregion
    }

    /// <summary>
    /// Loadedを示す状態クラス
    /// </summary>
    [DataContract(Name = "Loaded")]
    public class LoadedState : CondensedStatusMapState
    {
        /// <summary>
        /// Each subclass reports a fixed enum value here, and TypeString is built from it.
        /// </summary>
        [DataMember]
        protected override CondensedStatusMapStateType Type
        {
            get { return CondensedStatusMapStateType.Loaded; }
        }

        /// <summary>
        /// StatusMapの表示が必要になったときの処理
        /// (オフライン状態で再接続した場合, 再接続中の通信処理でエラーが発生した場合, ロード直後, StatusMap表示への切り替え)
        /// </summary>
        /// <param name="viewModelStatus">更新対象のViewModel</param>
        /// <param name="modelStatus">参照対象のModel</param>
        /// <param name="trigger">イベントを発生させたトリガー</param>
        /// <returns>変更後の状態</returns>
        public override CondensedStatusMapState RefreshStatusMap(CondensedStatusComponent viewModelStatus, CondensedStatus modelStatus, CondensedStatusMapTriggerType trigger)
        {
            // Whatever the trigger, the view gets the model map and the state moves on to Standby.
            this.ModelMapToViewModelMap(viewModelStatus, modelStatus);

            return CondensedStatusMapStateFactory.Instance.CreateState(CondensedStatusMapStateType.Standby);
        }

        /// <summary>
        /// CondensedStatusのMapを変更するときの処理
        /// (StatusMapのImport, ドラッグ&ドロップを検知したとき)
        /// </summary>
        /// <param name="modelStatus">参照対象のModel</param>
        /// <param name="newMap">新しいMap</param>
        /// <param name="trigger">イベントを発生させたトリガー</param>
        /// <returns>変更後の状態</returns>
        public override CondensedStatusMapState ChangeStatusMap(CondensedStatus modelStatus, StatusMap newMap, CondensedStatusMapTriggerType trigger)
        {
            // 同じマップならそのまま
            if (modelStatus.Map == newMap)
            {
                // Checked with ==, before anything is changed: passing the map already held leaves
                // the model untouched and never starts Editing.
                return this;
            }

            // 変更前のマップを取っとく
            modelStatus.MapToOrgMap();

            // The map is replaced even for triggers other than Import and DragDrop; in that case
            // the state stays Loaded while holding the new map.
            modelStatus.Map = newMap;

            // Only Import and DragDrop start an edit; for example an Update trigger with a
            // different map changes Map and OrgMap but keeps the current state.
            switch (trigger)
            {
                case CondensedStatusMapTriggerType.Import:
                case CondensedStatusMapTriggerType.DragDrop:
                    return CondensedStatusMapStateFactory.Instance.CreateState(CondensedStatusMapStateType.Editing);
                default:
                    break;
            }

            return this;
        }

        /// <summary>
        /// CondensedStatusMapを適用時の処理をする場合
        /// </summary>
        /// <param name="isSuccess">Apply処理が成功した時はtrue、失敗した時はfalse</param>
        /// <returns>変更後の状態</returns>
        public override CondensedStatusMapState SetApplyState(bool isSuccess)
        {
            // Apply成功・失敗してもLoadedStateのまま
            return this;
        }

        /// <summary>
        /// CondensedStatusの編集状態を更新する
        /// </summary>
        /// <param name="viewModelStatus">更新対象のViewModel</param>
        /// <param name="modelStatus">参照対象のModel</param>
        /// <returns>変更後の状態</returns>
        public override CondensedStatusMapState RefreshEditState(CondensedStatusComponent viewModelStatus, CondensedStatus modelStatus)
        {
            // Loaded takes the flag from the view model's own IsEditing, while Editing and
            // ApplyFailed ask the model.
            viewModelStatus.IsEdit = viewModelStatus.IsEditing();
            return this;
        }
    }

    /// <summary>
    /// Standbyを示す状態クラス
    /// </summary>
    [DataContract(Name = "Standby")]
    public class StandbyState : CondensedStatusMapState
    {
        [DataMember]
        protected override CondensedStatusMapStateType Type
        {
            get { return CondensedStatusMapStateType.Standby; }
        }

        /// <summary>
        /// StatusMapの表示が必要になったときの処理
        /// (オフライン状態で再接続した場合, 再接続中の通信処理でエラーが発生した場合, ロード直後, StatusMap表示への切り替え)
        /// </summary>
        /// <param name="viewModelStatus">更新対象のViewModel</param>
        /// <param name="modelStatus">参照対象のModel</param>
        /// <param name="trigger">イベントを発生させたトリガー</param>
        /// <returns>変更後の状態</returns>
        public override CondensedStatusMapState RefreshStatusMap(CondensedStatusComponent viewModelStatus, CondensedStatus modelStatus, CondensedStatusMapTriggerType trigger)
        {
            // Unlike Loaded, Standby stays Standby after a refresh; the view gets the model map,
            // then the model takes its current map as the unedited baseline.
            this.ModelMapToViewModelMap(viewModelStatus, modelStatus);

            // 更新されたものは編集前の画面
            modelStatus.MapToOrgMap();

            return this;
        }

        /// <summary>
        /// CondensedStatusのMapを変更するときの処理
        /// (StatusMapのImport, ドラッグ&ドロップを検知したとき)
        /// </summary>
        /// <param name="modelStatus">参照対象のModel</param>
        /// <param name="newMap">新しいMap</param>
        /// <param name="trigger">イベントを発生させたトリガー</param>
        /// <returns>変更後の状態</returns>
        public override CondensedStatusMapState ChangeStatusMap(CondensedStatus modelStatus, StatusMap newMap, CondensedStatusMapTriggerType trigger)
        {
            // 同じマップならそのまま
            if (modelStatus.Map == newMap)
            {
                return this;
            }

            // 変更前のマップを取っとく
            modelStatus.MapToOrgMap();

            // Same steps as Loaded: the different map replaces Map after MapToOrgMap, and only
            // Import or DragDrop lead to Editing.
            modelStatus.Map = newMap;

            switch (trigger)
            {
                case CondensedStatusMapTriggerType.Import:
                case CondensedStatusMapTriggerType.DragDrop:
                    return CondensedStatusMapStateFactory.Instance.CreateState(CondensedStatusMapStateType.Editing);
                default:
                    break;
            }

            // Any other trigger keeps Standby even though the model map has just changed.
            return this;
        }

        /// <summary>
        /// CondensedStatusMapを適用時の処理をする場合
        /// </summary>
        /// <param name="isSuccess">Apply処理が成功した時はtrue、失敗した時はfalse</param>
        /// <returns>変更後の状態</returns>
        public override CondensedStatusMapState SetApplyState(bool isSuccess)
        {
            // Apply成功・失敗してもStandbyStateのまま
            return this;
        }

        /// <summary>
        /// CondensedStatusの編集状態を更新する
        /// </summary>
        /// <param name="viewModelStatus">更新対象のViewModel</param>
        /// <param name="modelStatus">参照対象のModel</param>
        /// <returns>変更後の状態</returns>
        public override CondensedStatusMapState RefreshEditState(CondensedStatusComponent viewModelStatus, CondensedStatus modelStatus)
        {
            // Like Loaded, this reads the view model's IsEditing.
            viewModelStatus.IsEdit = viewModelStatus.IsEditing();
            return this;
        }
    }

    /// <summary>
    /// 編集中を示す状態クラス
    /// </summary>
    [DataContract(Name = "Editing")]
    public class EditingState : CondensedStatusMapState
    {
        [DataMember]
        protected override CondensedStatusMapStateType Type
        {
            get { return CondensedStatusMapStateType.Editing; }
        }

        /// <summary>
        /// StatusMapの表示が必要になったときの処理
        /// (オフライン状態で再接続した場合, 再接続中の通信処理でエラーが発生した場合, ロード直後, StatusMap表示への切り替え)
        /// </summary>
        /// <param name="viewModelStatus">更新対象のViewModel</param>
        /// <param name="modelStatus">参照対象のModel</param>
        /// <param name="trigger">イベントを発生させたトリガー</param>
        /// <returns>変更後の状態</returns>
        public override CondensedStatusMapState RefreshStatusMap(CondensedStatusComponent viewModelStatus, CondensedStatus modelStatus, CondensedStatusMapTriggerType trigger)
        {
            // Reset and ChangeSimulationMode drop the edits: OrgMapToMap runs before the view is
            // refreshed, so the view shows the restored map, and the state returns to Standby.
            switch (trigger)
            {
                case CondensedStatusMapTriggerType.Reset:
                case CondensedStatusMapTriggerType.ChangeSimulationMode:
                    modelStatus.OrgMapToMap();
                    this.ModelMapToViewModelMap(viewModelStatus, modelStatus);
                    return CondensedStatusMapStateFactory.Instance.CreateState(CondensedStatusMapStateType.Standby);
                case CondensedStatusMapTriggerType.Apply:
                default:
                    // For Apply and every other trigger the edits stay: the view gets OrgMap and
                    // Map separately, so it still sees the difference, and the state remains
                    // Editing.
                    viewModelStatus.OrgStatus = modelStatus.OrgMap;
                    viewModelStatus.Status = modelStatus.Map;
                    break;
            }

            return this;
        }

        /// <summary>
        /// CondensedStatusのMapを変更するときの処理
        /// (StatusMapのImport, ドラッグ&ドロップを検知したとき)
        /// </summary>
        /// <param name="modelStatus">参照対象のModel</param>
        /// <param name="newMap">新しいMap</param>
        /// <param name="trigger">イベントを発生させたトリガー</param>
        /// <returns>変更後の状態</returns>
        public override CondensedStatusMapState ChangeStatusMap(CondensedStatus modelStatus, StatusMap newMap, CondensedStatusMapTriggerType trigger)
        {
            // 同じマップならそのまま
            if (modelStatus.Map == newMap)
            {
                return this;
            }

            // While editing, an Update trigger never replaces the map.
            if (trigger == CondensedStatusMapTriggerType.Update)
            {
                return this;
            }

            // OrgMap is not touched here, so the baseline taken when the edit began stays in place
            // across several imports or drops.
            modelStatus.Map = newMap;

            return this;
        }

        /// <summary>
        /// CondensedStatusMapを適用時の処理をする場合
        /// </summary>
        /// <param name="isSuccess">Apply処理が成功した時はtrue、失敗した時はfalse</param>
        /// <returns>変更後の状態</returns>
        public override CondensedStatusMapState SetApplyState(bool isSuccess)
        {
            // The apply result picks the next state: true gives ApplySucceeded, false gives
            // ApplyFailed.
            CondensedStatusMapStateType next = isSuccess ? CondensedStatusMapStateType.ApplySucceeded : CondensedStatusMapStateType.ApplyFailed;
            return CondensedStatusMapStateFactory.Instance.CreateState(next);
        }

        /// <summary>
        /// CondensedStatusの編集状態を更新する
        /// </summary>
        /// <param name="viewModelStatus">更新対象のViewModel</param>
        /// <param name="modelStatus">参照対象のModel</param>
        /// <returns>変更後の状態</returns>
        public override CondensedStatusMapState RefreshEditState(CondensedStatusComponent viewModelStatus, CondensedStatus modelStatus)
        {
            // Editing takes the flag from the model's IsEditing rather than from the view model.
            viewModelStatus.IsEdit = modelStatus.IsEditing();
            return this;
        }
    }

    /// <summary>
    /// Apply成功を示す状態クラス
    /// </summary>
    [DataContract(Name = "ApplySucceeded")]
    public class ApplySucceededState : CondensedStatusMapState
    {
        [DataMember]
        protected override CondensedStatusMapStateType Type
        {
            get { return CondensedStatusMapStateType.ApplySucceeded; }
        }

        /// <summary>
        /// StatusMapの表示が必要になったときの処理
        /// (オフライン状態で再接続した場合, 再接続中の通信処理でエラーが発生した場合, ロード直後, StatusMap表示への切り替え)
        /// </summary>
        /// <param name="viewModelStatus">更新対象のViewModel</param>
        /// <param name="modelStatus">参照対象のModel</param>
        /// <param name="trigger">イベントを発生させたトリガー</param>
        /// <returns>変更後の状態</returns>
        public override CondensedStatusMapState RefreshStatusMap(CondensedStatusComponent viewModelStatus, CondensedStatus modelStatus, CondensedStatusMapTriggerType trigger)
        {
            // Whatever the trigger, the view gets the model map, the model takes that map as its
            // baseline, and the state moves to Standby.
            this.ModelMapToViewModelMap(viewModelStatus, modelStatus);
            modelStatus.MapToOrgMap();

            return CondensedStatusMapStateFactory.Instance.CreateState(CondensedStatusMapStateType.Standby);
        }

        /// <summary>
        /// CondensedStatusのMapを変更するときの処理
        /// (StatusMapのImport, ドラッグ&ドロップを検知したとき)
        /// </summary>
        /// <param name="modelStatus">参照対象のModel</param>
        /// <param name="map">新しいMap</param>
        /// <param name="trigger">イベントを発生させたトリガー</param>
        /// <returns>変更後の状態</returns>
        public override CondensedStatusMapState ChangeStatusMap(CondensedStatus modelStatus, StatusMap map, CondensedStatusMapTriggerType trigger)
        {
            // Map changes are ignored in this state; the model is not modified and the state is
            // kept.
            return this;
        }

        /// <summary>
        /// CondensedStatusMapを適用時の処理をする場合
        /// </summary>
        /// <param name="isSuccess">Apply処理が成功した時はtrue、失敗した時はfalse</param>
        /// <returns>変更後の状態</returns>
        public override CondensedStatusMapState SetApplyState(bool isSuccess)
        {
            // A further apply result replaces this state; for example false leads to ApplyFailed.
            CondensedStatusMapStateType next = isSuccess ? CondensedStatusMapStateType.ApplySucceeded : CondensedStatusMapStateType.ApplyFailed;
            return CondensedStatusMapStateFactory.Instance.CreateState(next);
        }

        /// <summary>
        /// CondensedStatusの編集状態を更新する
        /// </summary>
        /// <param name="viewModelStatus">更新対象のViewModel</param>
        /// <param name="modelStatus">参照対象のModel</param>
        /// <returns>変更後の状態</returns>
        public override CondensedStatusMapState RefreshEditState(CondensedStatusComponent viewModelStatus, CondensedStatus modelStatus)
        {
            // Like Loaded and Standby, this reads the view model's IsEditing.
            viewModelStatus.IsEdit = viewModelStatus.IsEditing();
            return this;
        }
    }

    /// <summary>
    /// Apply失敗を示す状態クラス
    /// </summary>
    [DataContract(Name = "ApplyFaileded")]
    public class ApplyFailedState : CondensedStatusMapState
    {
        [DataMember]
        protected override CondensedStatusMapStateType Type
        {
            get { return CondensedStatusMapStateType.ApplyFailed; }
        }

        /// <summary>
        /// StatusMapの表示が必要になったときの処理
        /// (オフライン状態で再接続した場合, 再接続中の通信処理でエラーが発生した場合, ロード直後, StatusMap表示への切り替え)
        /// </summary>
        /// <param name="viewModelStatus">更新対象のViewModel</param>
        /// <param name="modelStatus">参照対象のModel</param>
        /// <param name="trigger">イベントを発生させたトリガー</param>
        /// <returns>変更後の状態</returns>
        public override CondensedStatusMapState RefreshStatusMap(CondensedStatusComponent viewModelStatus, CondensedStatus modelStatus, CondensedStatusMapTriggerType trigger)
        {
            // The view and model are not changed here; an Apply refresh moves back to Editing, and
            // any other trigger keeps ApplyFailed.
            if (trigger == CondensedStatusMapTriggerType.Apply)
            {
                return CondensedStatusMapStateFactory.Instance.CreateState(CondensedStatusMapStateType.Editing);
            }

            return this;
        }

        /// <summary>
        /// CondensedStatusのMapを変更するときの処理
        /// (StatusMapのImport, ドラッグ&ドロップを検知したとき)
        /// </summary>
        /// <param name="modelStatus">参照対象のModel</param>
        /// <param name="newMap">新しいMap</param>
        /// <param name="trigger">イベントを発生させたトリガー</param>
        /// <returns>変更後の状態</returns>
        public override CondensedStatusMapState ChangeStatusMap(CondensedStatus modelStatus, StatusMap newMap, CondensedStatusMapTriggerType trigger)
        {
            switch (trigger)
            {
                case CondensedStatusMapTriggerType.Import:
                case CondensedStatusMapTriggerType.DragDrop:
                    // No equality check and no MapToOrgMap here, so OrgMap keeps its earlier
                    // baseline while Map takes the new value and editing resumes.
                    modelStatus.Map = newMap;
                    return CondensedStatusMapStateFactory.Instance.CreateState(CondensedStatusMapStateType.Editing);
                default:
                    break;
            }

            // Any trigger other than Import or DragDrop leaves the model and the state unchanged.
            return this;
        }

        /// <summary>
        /// CondensedStatusMapを適用時の処理をする場合
        /// </summary>
        /// <param name="isSuccess">Apply処理が成功した時はtrue、失敗した時はfalse</param>
        /// <returns>変更後の状態</returns>
        public override CondensedStatusMapState SetApplyState(bool isSuccess)
        {
            // Same mapping as in Editing: true gives ApplySucceeded, false gives ApplyFailed.
            CondensedStatusMapStateType next = isSuccess ? CondensedStatusMapStateType.ApplySucceeded : CondensedStatusMapStateType.ApplyFailed;
            return CondensedStatusMapStateFactory.Instance.CreateState(next);
        }

        /// <summary>
        /// CondensedStatusの編集状態を更新する
        /// </summary>
        /// <param name="viewModelStatus">更新対象のViewModel</param>
        /// <param name="modelStatus">参照対象のModel</param>
        /// <returns>変更後の状態</returns>
        public override CondensedStatusMapState RefreshEditState(CondensedStatusComponent viewModelStatus, CondensedStatus modelStatus)
        {
            // Like Editing, this takes the flag from the model's IsEditing.
            viewModelStatus.IsEdit = modelStatus.IsEditing();
            return this;
        }
    }
}
