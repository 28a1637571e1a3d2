# Stand-in for an installed Windows machine (source this file): points Mono's registry, event
# log, path mapping and the native and managed stand-ins in stubs/ at this checkout, builds the
# native stand-ins when needed and starts Xvfb when no display is set.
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
for native in wibukey:libWkWin64 user32:libuser32stub; do
    if [ ! "$STUBS/build/${native#*:}.so" -nt "$STUBS/native/${native%:*}.c" ]; then
        gcc -shared -fPIC -O2 -o "$STUBS/build/${native#*:}.so" "$STUBS/native/${native%:*}.c"
    fi
done
# Windows names a process after its program file, and the XML Monitor looks for itself by that
# name: its launcher is a copy of the Mono runtime carrying the program's name.
[ -x "$STUBS/build/EASYLABEL XML Monitor" ] || cp "$(readlink -f "$(command -v mono)")" "$STUBS/build/EASYLABEL XML Monitor"
if [ -z "${DISPLAY:-}" ]; then
    export DISPLAY=:99
    if ! pgrep -f "Xvfb :99" >/dev/null; then
        rm -f /tmp/.X99-lock /tmp/.X11-unix/X99
        (setsid Xvfb :99 -screen 0 1280x1024x24 -nolisten tcp >/dev/null 2>&1 &)
        sleep 1
    fi
fi
# Runs a command in a network namespace of its own with only loopback in it, under the host name
# localhost: the XML Monitor's port listener binds the host name's first address, which is then
# 127.0.0.1, and no traffic can reach another address.
on_loopback() {
    unshare --net --uts sh -c 'ip link set lo up && hostname localhost && exec "$@"' sh "$@"
}
