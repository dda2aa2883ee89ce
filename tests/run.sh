#!/usr/bin/env bash
# UI tests: each starts the built BrameTix.exe under Mono, as a user does, in a fresh working folder
# (holding C:/XAMPPLite) on its own Xvfb display, and drives the real window with xdotool.
# Message boxes have no window for their text, so it is read off the screen with tesseract.
set -u
exe=$(cd "$(dirname "$0")/.." && pwd)/src/bin/Debug/net48/BrameTix.exe
passed=0 failed=0

# visible window whose name matches $1, waited for up to 15 s
win() { for _ in $(seq 30); do xdotool search --onlyvisible --name "$1" 2>/dev/null | head -1 | grep . && return; sleep 0.5; done; return 1; }
click() { local w; w=$(win "$1") && xdotool mousemove --window "$w" 5 5 click 1 && sleep 0.5; }
screen() { import -window root png:- | convert - -resize 300% png:- | tesseract stdin stdout 2>/dev/null; }
ended() { for _ in $(seq 20); do kill -0 "$app" 2>/dev/null || return 0; sleep 0.5; done; return 1; }

# start the program with the given arguments in a fresh working folder $dir
start() {
  dir=$(mktemp -d) && mkdir -p "$dir/C:/XAMPPLite/htdocs" "$dir/C:/XAMPPLite/mysql/data" "$dir/temp"
  Xvfb -displayfd 3 -screen 0 1024x768x24 3>"$dir/display" >/dev/null 2>&1 & xvfb=$!
  while [ ! -s "$dir/display" ]; do sleep 0.1; done
  export DISPLAY=:$(cat "$dir/display")
  (cd "$dir" && MONO_IOMAP=all temp="$dir/temp" exec mono "$exe" "$@" >"$dir/out.log" 2>&1) & app=$!
}
stop() { kill "$app" "$xvfb" 2>/dev/null; wait "$app" "$xvfb" 2>/dev/null; rm -rf "$dir"; }

check() {  # run test $1 and count it
  ( set -e; trap stop EXIT; "$1" >/dev/null )
  if [ $? -eq 0 ]; then passed=$((passed + 1)); echo "ok $1"; else failed=$((failed + 1)); echo "FAILED $1"; fi
}

test_main_menu() {
  start
  win '^Sauvegarder$' && win '^Restaurer$' && win '^Que voulez-vous faire \?$'
}

test_unknown_argument_shows_usage_and_ends() {
  start FOO
  win '^OK$' >/dev/null
  screen | grep -q 'RESTORE ou BACKUP'
  click '^OK$' && ended
}

for t in $(declare -F | awk '$3 ~ /^test_/ { print $3 }'); do check "$t"; done
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ]
