// Stand-in for the maker's interop helpers, Agilent.BELDEREX.InterOpModels: holders that keep
// the scripting service's objects referenced while the editor uses them, and an icon carrier.
using System;
using System.Collections;
using System.Drawing;

namespace Agilent.BELDEREX.InterOpModels
{
	public class AutoRef : IDisposable
	{
		private object target;

		public AutoRef(object target)
		{
			this.target = target;
		}

		public void Dispose()
		{
			target = null;
		}
	}

	public class SingleAutoRefHolder
	{
		private AutoRef autoRef;

		public SingleAutoRefHolder(object target)
		{
			RenewAutoRef(target);
		}

		protected void RenewAutoRef(object target)
		{
			Dispose();
			autoRef = new AutoRef(target);
		}

		public void Dispose()
		{
			if (autoRef != null)
			{
				autoRef.Dispose();
				autoRef = null;
			}
		}
	}

	public class MultiAutoRefHolder
	{
		private ArrayList autoRefs = new ArrayList();

		public MultiAutoRefHolder(params object[] targets)
		{
			RenewAutoRefs(targets);
		}

		protected void AddAutoRef(object target)
		{
			autoRefs.Add(new AutoRef(target));
		}

		protected void RenewAutoRefs(object[] targets)
		{
			release();
			foreach (object target in targets)
			{
				AddAutoRef(target);
			}
		}

		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
			release();
		}

		private void release()
		{
			foreach (AutoRef r in autoRefs)
			{
				r.Dispose();
			}
			autoRefs.Clear();
		}
	}

	/// <summary>Carries a provider's icon across the service boundary.</summary>
	public class RasterImageBearer
	{
		private readonly Image image;

		public RasterImageBearer(Image image)
		{
			this.image = image;
		}

		public Bitmap CreateBitmap()
		{
			return new Bitmap(image);
		}
	}
}
