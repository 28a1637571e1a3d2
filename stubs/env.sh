# Stand-in for an installed Windows machine (source this file): points Mono's registry, event
# log, path mapping and the native and managed stand-ins in stubs/ at this checkout, builds the
# WibuKey runtime stand-in when needed and starts Xvfb when no display is set.
STUBS="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
export APP_ROOT="$(dirname "$STUBS")"
export MONO_REGISTRY_PATH="$STUBS/build/registry"
export MONO_EVENTLOG_TYPE="local:$STUBS/build/eventlog"
export MONO_IOMAP=all
export LABEL_SPOOL="$STUBS/build/spool"
export PATH="$STUBS/bin:$PATH"
export LD_LIBRARY_PATH="$STUBS/build${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
export MONO_PATH="$STUBS/build${MONO_PATH:+:$MONO_PATH}"
mkdir -p "$STUBS/build/eventlog" "$LABEL_SPOOL"
if [ ! "$STUBS/build/libWkWin64.so" -nt "$STUBS/native/wibukey.c" ]; then
    gcc -shared -fPIC -O2 -o "$STUBS/build/libWkWin64.so" "$STUBS/native/wibukey.c"
fi
if [ -z "${DISPLAY:-}" ]; then
    export DISPLAY=:99
    if ! pgrep -f "Xvfb :99" >/dev/null; then
        rm -f /tmp/.X99-lock /tmp/.X11-unix/X99
        (setsid Xvfb :99 -screen 0 1280x1024x24 -nolisten tcp >/dev/null 2>&1 &)
        sleep 1
    fi
fi
