/*
 * Wraps condensed-status rows as view-side nodes of a tree built on the composite pattern.
 * CondensedStatusComponent is the shared base, CondensedStatusComposite holds child nodes and
 * CondensedStatusLeaf holds none. Each node copies the label, positions, map and other values from
 * its CondensedStatus model when it is built, keeps a reference to that model, and raises
 * PropertyChanged for the values a view binds to. Map refreshes and edit-state refreshes are
 * delegated to the model's current MapState, and the simulation bit is written straight through to
 * the model. Enumerating a node yields the node itself and, for composites, every descendant in
 * depth-first order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;
using System.Windows.Input;

namespace Welbetor.Dtm.CondensedStatus.Infrastructure
{
    /// <summary>
    /// 抽象 
    /// </summary>
    public abstract class CondensedStatusComponent : IEnumerable<CondensedStatusComponent>, INotifyPropertyChanged
    {
        #region フィールド

        private bool alarm;
        private StatusMap status;
        private StatusMap orgStatus;
        private bool isEdit;
        private bool simulationBit;
        /// <summary>
        /// The model row this node was built from. MapState calls, simulation-bit writes and the
        /// model's debug line all go through it, and SetCondensedStatus lets a copied node share
        /// it.
        /// </summary>
        private CondensedStatus cs;
        private Use utilization;
        /// <summary>
        /// True only while SimulationCheckChanged handlers run; during that time the SimulationBit
        /// setter ignores every assignment.
        /// </summary>
        private bool isSimulationBitChanging;        

        #endregion

        #region イベント

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// プロパティ変更通知
        /// </summary>
        /// <param name="propertyName">プロパティ名</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The delegate is copied to a local first, so a handler removed between the null check
            // and the call cannot lead to calling null.
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CondensedStatusComponent()
        {
        }
        
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="item"></param>
        public CondensedStatusComponent(CondensedStatus item)
        {
            // Status comes from the model's Map, not its OrgMap, and OrgStatus is then set equal
            // to it. A freshly built node therefore reports IsEditing false even when the model
            // itself is being edited.
            this.Label = item.Label;
            this.Status = item.Map;
            this.StatusByte = item.StatusByte;
            this.StatusBit = item.StatusBit;
            this.ParentByte = item.ParentByte;
            this.ParentBit = item.ParentBit;
            this.OrgStatus = this.Status;
            this.Utilization = item.Utilization;
            this.Help = item.Help;
            this.AlarmNoString = item.AlarmNoString;
            this.isChild = false;
            this.cs = item;
            // The command is bound to this node, so executing it raises this node's
            // SimulationCheckChanged.
            this.SimulationBitCommand = new SimulationBitCommandImpl(this);
            this.ParentInfo = item.ParentInfo;
        }
        #endregion

        #region プロパティ

        /// <summary>
        /// ラベル
        /// </summary>
        public string Label { get; set; }
        /// <summary>
        /// 依存関係
        /// </summary>
        public bool IsDependency { get; set; }
        /// <summary>
        /// ステータス
        /// </summary>
        public StatusMap Status 
        {
            get
            {
                return this.status;
            }
            set
            {
                // PropertyChanged is raised on every assignment, even when the value does not
                // change.
                this.status = value;
                this.OnPropertyChanged("Status");
            }
        }
        /// <summary>
        /// 警報
        /// </summary>
        public bool Alarm 
        {
            get
            {
                return this.alarm;
            }
            set
            {
                this.alarm = value;
                this.OnPropertyChanged("Alarm");
            }
        }

        public UInt32 StatusByte { get; protected set; }
        public UInt32 StatusBit { get;protected set; }
        public UInt32 ParentByte { get; protected set; }
        public UInt32 ParentBit { get; protected set; }
        /// <summary>
        ///  工場出荷時の設定値
        /// </summary>
        public StatusMap OrgStatus
        {
            get
            {
                return this.orgStatus;
            }
            set
            {
                this.orgStatus = value;
                this.OnPropertyChanged("OrgStatus");
            }
        }
        /// <summary>
        /// 編集したかどうか
        /// </summary>
        public bool IsEdit
        {
            get
            {
                return this.isEdit;
            }
            set
            {
                this.isEdit = value;
                this.OnPropertyChanged("IsEdit");
            }
        }
        /// <summary>
        /// ヘルプ文字列
        /// </summary>
        public string Help { get; set; }
        /// <summary>
        /// アラーム番号
        /// </summary>
        public string AlarmNoString { get; set; }
        /// <summary>
        /// シミュレーションビット
        /// </summary>
        public bool SimulationBit 
        {
            get
            {
                return this.simulationBit;
            }
            set
            {
                // Assignments made from inside SimulationCheckChanged handlers are dropped, so
                // those handlers cannot write the bit back to the model through this property.
                if (this.isSimulationBitChanging)
                {
                    return;
                }

                this.simulationBit = value;
                // The value is written through to the model, and IsWriteSimulationBit is set so
                // the model records that its simulation bit was changed from the view.
                this.cs.SimulationBit = this.simulationBit;
                this.cs.IsWriteSimulationBit = true;
                this.OnPropertyChanged("SimulationBit");
            }
        }
        /// <summary>
        /// 使用/未使用
        /// </summary>
        public Use Utilization 
        {
            get
            {
                return this.utilization;
            }
            protected set
            {
                this.utilization = value;
                this.OnPropertyChanged("Utilization");
            }
        }
        /// <summary>
        /// 葉か枝かを判定する
        /// </summary>
        public bool isChild { get; set; }

        #endregion


        #region 公開メソッド

        /// <summary>
        /// Saves Status, lets the model's current state refresh using this node, the model and the
        /// trigger, and stores the state it returns on the model. isChanged is then true only if
        /// Status now differs from the saved value; for example, C before and F after gives true,
        /// and C before and C after gives false.
        /// </summary>
        public void RefreshStatusMap(CondensedStatusMapTriggerType trigger, out bool isChanged)
        {
            var status = this.Status;
            this.cs.MapState = this.cs.MapState.RefreshStatusMap(this, this.cs, trigger);
            isChanged = status != this.Status ? true : false;
        }
        public void RefreshEditState()
        {
            // Unlike RefreshStatusMap, this keeps the current state object; the state is only
            // asked to refresh the edit state from this node and the model.
            this.cs.MapState.RefreshEditState(this, this.cs);
        }
        /// <summary>
        /// 編集状態かどうか
        /// </summary>
        public bool IsEditing()
        {
            // 工場出荷時の値と比較して、変更されていたら編集中と判断する
            if (this.Status != this.OrgStatus)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// テスト出力用メソッド
        /// </summary>
        public string TestOutputAll()
        {
            // string.Format() で。タブを混ぜると ToString() がよばれなくなるので.....
            string retVal = string.Empty;
            // Uses the same field order as the model's TestOutputAll, with Status and OrgStatus in
            // place of Map and OrgMap; ParentInfo must be non-null.
            retVal += Convert.ToString(StatusByte);
            retVal += "\t";
            retVal += Convert.ToString(StatusBit);
            retVal += "\t";
            retVal += string.Format("{0}",Status);
            retVal += "\t";
            retVal += string.Format("{0}", OrgStatus);
            retVal += "\t";
            foreach (ParentInfo parent in ParentInfo)
            {
                retVal += Convert.ToString(parent.ParentByte);
                retVal += "\t";
                retVal += Convert.ToString(parent.ParentBit);
                retVal += "\t";
            }
            retVal += string.Format("{0}", Utilization);
            retVal += "\t";
            retVal += Label;
            retVal += "\t";
            retVal += Help;
            retVal += "\t";
            retVal += AlarmNoString;
            return retVal;
        }

        /// <summary>
        /// テスト出力用メソッド
        /// </summary>
        public string TestOutput()
        {
            // string.Format() で。タブを混ぜると ToString() がよばれなくなるので.....
            string retVal = string.Empty;
            retVal += Label;
            retVal += "\t";
            // Shows IsEditing where the model's TestOutput shows the state name.
            retVal += string.Format("[Status]{0}",Status);
            retVal += "\t";
            retVal += string.Format("[OrgStatus]{0}",OrgStatus);
            retVal += "\t";
            retVal += string.Format("[IsEditing]{0}", IsEditing());
            retVal += "\t";
            retVal += string.Format("[Used/NotUsed]{0}", Utilization);
            return retVal;
        }
        #endregion

        #region DEBUG出力

        /// <summary>
        /// デバッグライン出力
        /// </summary>
        /// <param name="header"></param>
        /// <param name="footer"></param>
        public void DebugWriteLine(string header, string footer)
        {
            // The model's line is written first, and it is skipped when the model's label is
            // empty. This node's own line follows only when its Label is not empty.
            this.cs.DebugWriteLine(header, footer);

            if (string.IsNullOrEmpty(this.Label))
            {
                return;
            }

            var sb = string.Empty;
            sb += header;
            sb += "\t";
            sb += string.Format("[ViewModel]");
            sb += "\t";
            sb += string.Format("[Label]{0}", this.Label);
            sb += "\t";
            sb += string.Format("[Status]{0}", this.Status);
            sb += "\t";
            sb += string.Format("[OrgStatus]{0}", this.OrgStatus);
            sb += "\t";
            sb += string.Format("[IsEditing]{0}", this.IsEditing());
            sb += "\t";
            sb += footer;
            // Both lines go to the same map-state log, so model and view-model values appear next
            // to each other for comparison.
            Logger.Instance.CStatusMapStateLogger.WriteLine(sb);
        }
        #endregion


        /// <summary>
        /// Makes this node share the other node's model, so simulation-bit writes and state changes
        /// from either node act on the same CondensedStatus. The command is rebuilt so that it
        /// raises this node's event rather than the source node's.
        /// </summary>
        protected void SetCondensedStatus(CondensedStatusComponent component)
        {
            this.cs = component.cs;
            this.SimulationBitCommand = new SimulationBitCommandImpl(this);
        }

        public virtual void Add(CondensedStatusComponent component)
        {
            // The base refuses children, and only CondensedStatusComposite overrides Add, so
            // adding to a leaf throws NotImplementedException.
            throw new NotImplementedException("登録できませんよ。");
        }

        /// <summary>
        /// Holds the same array reference as the model's ParentInfo, not a copy.
        /// </summary>
        public ParentInfo[] ParentInfo { get; set; }


        #region シミュレーターをいじるためのコマンド処理
        public event SimulationCheckEventHandler SimulationCheckChanged;

        protected virtual void OnSimulationCheckChanged()
        {
            // The flag brackets the handler calls, so any SimulationBit assignments made inside
            // them are ignored.
            this.isSimulationBitChanging = true;
            var handler = SimulationCheckChanged;
            if (handler != null)
            {
                handler(this);
            }
            this.isSimulationBitChanging = false;
        }
        /// <summary>
        /// Assigned by the model-based constructor and again by SetCondensedStatus, each time bound
        /// to the node that owns it.
        /// </summary>
        public ICommand SimulationBitCommand { get; private set; }

        public delegate void SimulationCheckEventHandler(CondensedStatusComponent data);
        
        private class SimulationBitCommandImpl : ICommand
        {
            CondensedStatusComponent component;

            public SimulationBitCommandImpl(CondensedStatusComponent _component)
            {
                this.component = _component;
            }

            /// <summary>
            /// Always executable; Execute only raises the owning node's SimulationCheckChanged
            /// through OnSimulationCheckChanged.
            /// </summary>
            public bool CanExecute(object parameter)
            {
                return true;
            }

            public event EventHandler CanExecuteChanged;

            public void Execute(object parameter)
            {
                component.OnSimulationCheckChanged();
            }
        }
        #endregion


        public abstract void Display(int depth = 0);

        public virtual IEnumerator<CondensedStatusComponent> GetEnumerator()
        {
            // A plain node enumerates as just itself; composites override this to add their
            // descendants after themselves.
            yield return this;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }

    /// <summary>
    /// コンポジット
    /// </summary>
    public class CondensedStatusComposite : CondensedStatusComponent
    {
        private CondensedStatusComposite child;

        /// <summary>
        /// Holds direct children only; deeper descendants are reached by enumerating each child in
        /// turn.
        /// </summary>
        List<CondensedStatusComponent> _components = new List<CondensedStatusComponent>();

        public CondensedStatusComposite(CondensedStatus item)
            : base(item)
        {
            
        }

        public CondensedStatusComposite(CondensedStatus item,IEnumerable<CondensedStatusComponent> collection)
            : base(item)
        {
            // The children are copied into this node's own list, so later changes to the passed
            // collection do not show here.
            _components.AddRange(collection);
        }

        /// <summary>
        /// Builds a new composite from an existing one without its children. Values are copied,
        /// OrgStatus is reset to the copied Status, and the model is shared through
        /// SetCondensedStatus rather than copied.
        /// </summary>
        public CondensedStatusComposite(CondensedStatusComposite child)
        {
            this.Label = child.Label;
            this.Status = child.Status;
            this.StatusByte = child.StatusByte;
            this.StatusBit = child.StatusBit;
            this.ParentByte = child.ParentByte;
            this.ParentBit = child.ParentBit;
            this.OrgStatus = this.Status;
            this.Help = child.Help;
            this.AlarmNoString = child.AlarmNoString;
            this.isChild = false;
            this.ParentInfo = child.ParentInfo;
            this.SetCondensedStatus(child);
        }

        public override void Add(CondensedStatusComponent component)
        {
            _components.Add(component);
        }

        /// <summary>
        /// Each level adds 2 to the depth passed down; leaves ignore it, so the value only grows as
        /// the recursion moves into child composites.
        /// </summary>
        public override void Display(int depth = 0)
        {
            foreach (var component in _components)
            {
                component.Display(depth + 2);
            }
            
        }

        public override IEnumerator<CondensedStatusComponent> GetEnumerator()
        {
            // Pre-order traversal: this node first, then each child's own enumeration in list
            // order. For example, root R with children A (which holds A1) and B yields R, A, A1,
            // B.
            yield return this;

            //子孫からも再帰的に呼び出して回る
            foreach (var component in this._components)
            {
                foreach (CondensedStatusComponent all in component)
                {
                    yield return all;
                }
            }
            
        }

        public IEnumerable<CondensedStatusComposite> GetAllItems()
        {
            var items = new List<CondensedStatusComposite>();
            // Returns a new list that starts with this node and is followed by every composite
            // descendant, in the same pre-order as enumeration.
            items.Add(this);
            foreach(var component in this._components)
            {
                // Only composites in the subtree are collected; a CondensedStatusLeaf is skipped.
                foreach(CondensedStatusComponent all in component)
                {
                    var composite = all as CondensedStatusComposite;
                    if (composite != null)
                    {
                        items.Add(composite);
                    }
                }
            }

            return items;
        }

        public List<CondensedStatusComponent> Components 
        {
            get
            {
                return this._components;
            }
            set
            {
                // Replaces the child list by reference, so the caller's list becomes this node's
                // list.
                this._components = value;
            }
        }
    }
    /// <summary>
    /// リーフ
    /// </summary>
    public class CondensedStatusLeaf : CondensedStatusComponent
    {
        public CondensedStatusLeaf(CondensedStatus item)
            : base(item)
        { 
        }

        /// <summary>
        /// A leaf has no children to pass the depth to.
        /// </summary>
        public override void Display(int depth = 0)
        {
            return;
        }
    }

    /// <summary>
    /// プロセス値
    /// </summary>
    public class CondensedStatusProcessVariables
    {
        /// <summary>
        /// A text-only holder: value and unit are strings, and no numeric conversion happens here.
        /// </summary>
        public string Label { get; set; }
        public string Unit { get; set; }
        public string Value { get; set; }

        #region コンストラクタ
        public CondensedStatusProcessVariables() 
        {

        }
        #endregion
    }
}
