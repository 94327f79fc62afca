/*
 * Wraps a LoggedVariable for editing in a property grid. Each property forwards to the wrapped
 * variable and raises PropertyChanging and PropertyChanged only when the value actually differs.
 * Name input is trimmed and validated: an empty result records an error instead of being stored.
 * Changing Type also re-announces the properties tied to it. Duplicate builds a new view model
 * around a fresh variable, copying the address and format rather than sharing them.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Diagnostics.Tracing;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Xml.Serialization;
using IPS7Lnk.Advanced;
using Lorvirix;
using Lorvirix.Collections.Specialized;
using Lorvirix.Collections;
using Lorvirix.ComponentModel;
using Lorvirix.Configuration;
using Lorvirix.ServiceProcess;
using Lorvirix.S7FileLogger;

internal sealed class VariableViewModel : ViewModel
{
   private LoggedVariable variable;

   /// <summary>
   /// Rejects a null or empty name, then creates a new LoggedVariable with it.
   /// </summary>
   public VariableViewModel(string name) : base() { Guard.DenyNullOrEmpty(name, nameof(name)); this.variable = new LoggedVariable(name); }

   /// <summary>
   /// Wraps the given variable as is, so every edit made here changes that same object.
   /// </summary>
   public VariableViewModel(LoggedVariable variable) : base() { Guard.DenyNull(variable, nameof(variable)); this.variable = variable; }

   [Category("General")]
   [DisplayName("Address")]
   [DefaultValue(null)]
   [TypeConverter(typeof(PlcAddressConverter))]
   public PlcAddress Address { get { return this.variable.Address; } set { if(this.variable.Address != value) { RaisePropertyChanging(nameof(Address)); this.variable.Address = value; RaisePropertyChanged(nameof(Address)); } } }

   [Category("General")]
   [DisplayName("Format")]
   [DefaultValue(null)]
   [TypeConverter(typeof(OptionValueConverter))]
   public DataFormatter Format { get { return this.variable.Format; } set { if(this.variable.Format != value) { RaisePropertyChanging(nameof(Format)); this.variable.Format = value; RaisePropertyChanged(nameof(Format)); } } }

   [Category("General")]
   [DisplayName("Is Enabled")]
   [DefaultValue(true)]
   public bool IsEnabled { get { return this.variable.IsEnabled; } set { if(this.variable.IsEnabled != value) { RaisePropertyChanging(nameof(IsEnabled)); this.variable.IsEnabled = value; RaisePropertyChanged(nameof(IsEnabled)); } } }

   [Category("General")]
   [DisplayName("Length")]
   [DefaultValue(null)]
   public Int32? Length { get { return this.variable.Length; } set { if(this.variable.Length != value) { RaisePropertyChanging(nameof(Length)); this.variable.Length = value; RaisePropertyChanged(nameof(Length)); } } }

   [Category("General")]
   [DisplayName("Name")]
   [DefaultValue(null)]
   public String Name { get { return this.variable.Name; } set { value = StringHelper.TrimToNull(value);  if(this.variable.Name != value) { if(EnumerableExtensions.IsNullOrEmpty<char>(value)) { SetError(nameof(Name), Literals.Content.NamePropertyCannotBeNull); return; } else ClearError(nameof(Name)); RaisePropertyChanging(nameof(Name)); this.variable.Name = value; RaisePropertyChanged(nameof(Name)); } } }

   [Category("General")]
   [DisplayName("Supports Length")]
   public Boolean SupportsLength { get { return this.variable.IsLengthAllowed; } }

   [Category("General")]
   [DisplayName("Value Type")]
   [DefaultValue(VariableType.Bool)]
   public VariableType Type { get { return this.variable.DataType; } set { if(this.variable.DataType != value) { RaisePropertyChanging(nameof(Type)); this.variable.DataType = value; RaisePropertyChanged(nameof(Type)); RaisePropertyChanged(nameof(SupportsLength)); RaisePropertyChanged(nameof(Address)); RaisePropertyChanged(nameof(Length)); RaisePropertyChanged(nameof(Format)); } } }

   [Browsable(false)]
   [Bindable(false)]
   public LoggedVariable Variable { get { return this.variable; } }

   /// <summary>
   /// Requires Address and Format to be non-null, because both are dereferenced. The name passes
   /// through the constructor, so the copy wraps its own new LoggedVariable.
   /// </summary>
   public VariableViewModel Duplicate()
   {
      VariableViewModel newVariable = new VariableViewModel(this.Name);

      newVariable.IsEnabled = this.IsEnabled;
      newVariable.Type = this.Type;
      // Parses the address back from its text, so the copy gets its own PlcAddress instead of
      // sharing this one.
      newVariable.Address = (PlcAddress)this.Address.ToString();
      newVariable.Length = this.Length;
      newVariable.Format = this.Format.CloneFormat();

      return newVariable;
   }

   public override String ToString()
   { return this.variable.Name; }
}
