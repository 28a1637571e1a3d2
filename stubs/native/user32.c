/*
 * Stand-in for user32's CopyIcon, which Mono's user32 lacks; built by stubs/env.sh as
 * libuser32stub.so and mapped for FeatureTheater.dll only (stubs/FeatureTheater.dll.config).
 * An icon here is the image handle System.Drawing gives; the copy is that same handle.
 */
void *CopyIcon(void *icon)
{
    return icon;
}
