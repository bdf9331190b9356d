using System;
using System.Collections.Generic;

namespace Intel.DAL.Services.Job
{
	/// <summary>
	/// Wraps the options to use for the execution of a job.
	/// </summary>
	[Serializable]
	public class ExecutionOptions
	{
		/// <summary>
		/// Gets / Sets whether this job should run immediately when performing throttled execution.
		/// Default is <see langword="false" />.
		/// </summary>
		public bool ExecuteImmediate { get; set; }

		/// <summary>
		/// Gets / Sets whether this job should have preference order of execution
		/// </summary>
		internal bool PriorityExecute;

		/// <summary>
		/// Gets / Sets additional execution parameters.
		/// </summary>
		public Dictionary<string, Object> AdvancedOptions { get; set; }

		/// <summary>
		/// The dictionary is created on first use. An existing name is overwritten, not duplicated,
		/// and a null name throws ArgumentNullException.
		/// </summary>
		public void SetAdvancedOption(string name, Object value)
		{
			if (AdvancedOptions == null)
			{
				AdvancedOptions = new Dictionary<string, object>();
			}

			AdvancedOptions[name] = value;
		}

		/// <summary>
		/// Returns the raw advanced option value
		/// </summary>
		public object GetAdvancedOption(string name)
		{
			// Null comes back both for an absent name and for a stored null, so callers cannot
			// tell these apart.
			object ret = null;
			if (AdvancedOptions != null)
			{
				AdvancedOptions.TryGetValue(name, out ret);
			}

			return ret;
		}

		/// <summary>
		/// Determines whether an advanced boolean option is set to true
		/// </summary>
		public bool IsAdvancedOptionTrue(string name)
		{
			object o = GetAdvancedOption(name);
			// Only a boxed bool counts. A string "true" or the integer 1 gives false.
			if (!(o is Boolean))
				return false;

			return (Boolean)o;
		}
	
		/// <summary>
		/// Shallow copy: the dictionary is new, so adding keys to it leaves this one unchanged, but
		/// the values are shared references. The internal PriorityExecute is copied too.
		/// </summary>
		public ExecutionOptions Copy()
		{
			ExecutionOptions eo = new ExecutionOptions();
			eo.PriorityExecute = this.PriorityExecute;
			eo.ExecuteImmediate = this.ExecuteImmediate;
			if (this.AdvancedOptions != null)
			{
				eo.AdvancedOptions = new Dictionary<string, object>(this.AdvancedOptions.Count);
				foreach (KeyValuePair<string, object> kvp in this.AdvancedOptions)
				{
					eo.AdvancedOptions.Add(kvp.Key, kvp.Value);
				}
			}
			return eo;
		}
	}
}
