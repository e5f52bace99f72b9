/*
 * Fills a Resolution value with horizontal and vertical DPI read from image metadata. The
 * constructor checks for two string-table keys and passes itself as the visitor, so the metadata
 * calls back VisitFloat64, which stores each value by key.
 */
using LORRONIX.ImageProcessor2.Interop;
using System;

namespace LORRONIX.ImageProcessor2
{
	public class ResolutionReader : UnimplementedVisitor
	{
		public ResolutionReader(IImageMetadata metadata)
		{
			if (metadata == null)
			{
				return;
			}
			// When metadata is null or a key is absent, that DPI keeps its default value.
			if (MetadataContains(metadata, GetString(27096)))
			{
				ReadMetadataValue(metadata, GetString(27096), this);
			}
			if (MetadataContains(metadata, GetString(27166)))
			{
				ReadMetadataValue(metadata, GetString(27166), this);
			}
		}

		public WPFInterop.Resolution Resolution
		{
			get
			{
				return this.resolution;
			}
		}

		public override void VisitFloat64(string key, double value)
		{
			if (StringEquals(key, GetString(27096)))
			{
				this.resolution.DpiX = value;
				return;
			}
			if (StringEquals(key, GetString(27166)))
			{
				this.resolution.DpiY = value;
				return;
			}
			// Any other key, or a non-double value for these keys, reaches the base visitor.
			throw new NotImplementedException();
		}

		internal static object GetString(int id)
		{
			return Photomizer3.Resources.StringTable.Get(id);
		}

		internal static bool MetadataContains(object metadata, object key)
		{
			return ((IImageMetadata)metadata).ContainsValue((string)key);
		}

		internal static void ReadMetadataValue(object metadata, object key, object visitor)
		{
			((IImageMetadata)metadata).GetValue((string)key, (IMetadataVisitor)visitor);
		}

		internal static bool StringEquals(object first, object second)
		{
			// String equality here compares contents, not references.
			return (string)first == (string)second;
		}

		private WPFInterop.Resolution resolution;
	}
}
